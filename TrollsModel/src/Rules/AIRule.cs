/*
 * Names an AI as protobuf-serialized data and lists, as strings, the abilities it has; ToString
 * delegates to ToStringUtil.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class AIRule : INamedRule
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public List<string> Abilities;

        public override string ToString()
        {
            return ToStringUtil.ToString(this);
        }
    }
}
