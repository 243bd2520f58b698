/// <summary>
/// Depth of everything on the field. Rows further up lie further back; within a row a lower layer
/// lies in front of a higher one (UnitLayer.Front is 0, Back is 15), and a higher sort order lies in
/// front of a lower one. Smaller z is closer to the camera.
/// </summary>
public static class ZSorter
{
    private const float RowDepth = 20f;
    private const float LayerDepth = 1f;
    private const float OrderDepth = 0.001f;
    private const int OrderWrap = 1000;
    private const float FrontZ = -1000f;

    /// <summary>
    /// Example: row 2, layer 5, order 3 gives 40 + 5 - 0.003 = 44.997.
    /// </summary>
    public static float GetZ(float gridY, float layer, int order)
    {
        return gridY * RowDepth + layer * LayerDepth - (order % OrderWrap) * OrderDepth;
    }

    /// <summary>
    /// In front of every row and layer.
    /// </summary>
    public static float GetFrontZ()
    {
        return FrontZ;
    }

    /// <summary>
    /// Just in front of every layer of the row, still behind the row below it.
    /// </summary>
    public static float GetFrontLayerZ(float gridY)
    {
        return gridY * RowDepth - LayerDepth;
    }

    /// <summary>
    /// Just behind every layer of the row, still in front of the row above it.
    /// </summary>
    public static float GetBackLayerZ(float gridY)
    {
        return gridY * RowDepth + 16 * LayerDepth;
    }

    /// <summary>
    /// Halfway between the row and the one above (above is true) or below it, for an entity moving
    /// between rows.
    /// </summary>
    public static float GetBetweenZ(float gridY, bool above)
    {
        return (gridY + (above ? 0.5f : -0.5f)) * RowDepth;
    }
}
