/// <summary>
/// Contract for a weighted collection that calculates its maximum weight as a float.
/// </summary>
public interface IWeightedEntries
{
    float CalculateMaxWeight();
}
