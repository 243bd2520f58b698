/*
 * A protobuf record of a social account's id, name, connection flag and a long bonus time.
 * ToString writes an indented multi-line block with Id, Connected and BonusGainedTime, leaving
 * Name out.
 */
using System.Text;
using ProtoBuf;

namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class SocialData {
    [ProtoMember(1)]
    public string Id;
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public bool Connected;
    [ProtoMember(4)]
    public long BonusGainedTime;

    public override string ToString() {
      var builder = new StringBuilder();
      builder.AppendLine("{");
      builder.AppendLine("  Id=" + Id);
      builder.AppendLine("  Connected=" + Connected.ToString());
      builder.AppendLine("  BonusGainedTime=" + BonusGainedTime);
      builder.AppendLine("}");
      return builder.ToString();
    }
  }
}
