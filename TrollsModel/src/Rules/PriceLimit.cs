using ProtoBuf;

namespace TrollsModel.Rules
{
    /// <summary>
    /// One step of the supply-to-gold pricing. For example, Limit 100 with Price 5 gives 5 gold for
    /// up to 100 supply. Limit -1 marks the last, unbounded step.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class PriceLimit
    {
        /// <summary>
        /// The upper limit in supply for given gold price.  -1 is infinite.
        /// </summary>
        [ProtoMember(1)] public int Limit;

        /// <summary>
        /// The amount of gold for given limit of supply.
        /// </summary>
        [ProtoMember(2)] public int Price;
    }
}
