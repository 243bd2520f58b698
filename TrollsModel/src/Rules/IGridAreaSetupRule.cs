namespace TrollsModel.Rules
{
    /// <summary>
    /// Places Count units of one type, at a given level, inside the grid rectangle X0,Y0 to X1,Y1.
    /// </summary>
    public interface IGridAreaSetupRule
    {
        string Unit { get; set; }
        int Level { get; set; }
        int Count { get; set; }
        int X0 { get; set; }
        int Y0 { get; set; }
        int X1 { get; set; }
        int Y1 { get; set; }
        bool AlignToGrid { get; set; }
    }
}
