/// <summary>
/// Offsets added to a unit's sort order so trolls sort after everything else in the same row.
/// </summary>
public static class LayerHelper
{
    public const int TROLLS_Z_OFFSET = 100;
}
