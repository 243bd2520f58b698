/*
 * Protobuf-serialized holder for a list of PriceLimit entries, stored under member number 7.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class GoldConversionRule
    {
        [ProtoMember(7)] public List<PriceLimit> PriceLimits;
    }
}
