namespace Brimedor.Db
{
    /// <summary>
    /// Indexes of the warchief's chosen icon, frame, banner and colour.
    /// </summary>
    public class DbWarchiefVisuals
    {
        public int WarchiefIcon;
        public int WarchiefFrame;
        public int WarchiefBanner;
        public int WarchiefColour;
    }
}
