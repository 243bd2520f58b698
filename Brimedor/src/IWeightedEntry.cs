/// <summary>
/// Contract for an entry with a settable float weight and a validity flag.
/// </summary>
public interface IWeightedEntry
{
    float Weight { get; set; }

    bool IsValid { get; }
}
