namespace TrollsModel.Rules
{
    /// <summary>
    /// Global modifications: None at 0 and ResetCooldown at 1.
    /// </summary>
    public enum ModifyGlobalType
    {
        None = 0,
        ResetCooldown = 1,
    }
}
