/// <summary>
/// A mutable pair of values. The constructor is internal, so code outside the assembly makes pairs
/// through Tuple.New, and SetFirst and SetSecond replace either value in place.
/// </summary>
public class Tuple<T1, T2>
{
    internal Tuple(T1 first, T2 second)
    {
        First = first;
        Second = second;
    }

    public T1 First { get; private set; }
    public T2 Second { get; private set; }

    public void SetFirst(T1 newFirst)
    {
        First = newFirst;
    }

    public void SetSecond(T2 newSecond)
    {
        Second = newSecond;
    }
}

public static class Tuple
{
    public static Tuple<T1, T2> New<T1, T2>(T1 first, T2 second)
    {
        var tuple = new Tuple<T1, T2>(first, second);
        return tuple;
    }
}
