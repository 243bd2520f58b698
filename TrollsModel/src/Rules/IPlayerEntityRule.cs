namespace TrollsModel.Rules
{
    /// <summary>
    /// Exposes integer recharge times plus mojo and gem costs for a player entity.
    /// </summary>
    public interface IPlayerEntityRule
    {
        int InitialRechargeTime { get; }

        int RechargeTime { get; }

        int MojoCost { get; }

        int GemCost { get; }
    }
}
