/// <summary>
/// Contract for anything whose opacity is read and set as a float Alpha.
/// </summary>
public interface IAlpha
{
    float Alpha { get; set; }
}
