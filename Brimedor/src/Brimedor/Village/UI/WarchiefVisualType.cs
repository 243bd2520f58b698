namespace Brimedor.Village.UI
{
    /// <summary>
    /// The parts of the warchief's looks the player picks.
    /// </summary>
    public enum WarchiefVisualType
    {
        Icon,
        Frame,
        Banner,
        Colour
    }
}
