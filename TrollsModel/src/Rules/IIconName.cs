namespace TrollsModel.Rules
{
    /// <summary>
    /// Gives a rule an icon name that can be read and written.
    /// </summary>
    public interface IIconName
    {
        string IconName { get; set; }
    }
}
