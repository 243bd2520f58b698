namespace Brimedor.Village.UI
{
    /// <summary>
    /// A panel choosing one part of the warchief's looks; its entries go back through it once one
    /// is picked.
    /// </summary>
    public interface WarchiefSelectPanel
    {
        void OnBackButton();
    }
}
