namespace Brimedor.Style
{
    /// <summary>
    /// A graphic that restyles itself when StyleManager's style changes.
    /// </summary>
    public interface IStyled
    {
        void OnStyleChanged();
    }
}
