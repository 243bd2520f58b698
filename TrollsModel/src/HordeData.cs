/*
 * A protobuf record of four integers: round, seed, max round and horde power. They print
 * space-separated, for example {Round=1 Seed=7 MaxRound=10 HordePower=50}.
 */
using System.Text;
using ProtoBuf;

namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class HordeData {
    [ProtoMember(1)]
    public int Round;
    [ProtoMember(2)]
    public int Seed;
    [ProtoMember(3)]
    public int MaxRound;
    [ProtoMember(4)]
    public int HordePower;

    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      sb.Append("{Round=").Append(Round).Append(" Seed=").Append(Seed)
          .Append(" MaxRound=").Append(MaxRound).Append(" HordePower=")
          .Append(HordePower).Append("}");
      return sb.ToString();
    }
  }
}
