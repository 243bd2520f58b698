namespace TrollsModel.Rules
{
    /// <summary>
    /// Internal contract for types that run a PostProcess step.
    /// </summary>
    internal interface IPostProcess
    {
        void PostProcess();
    }
}
