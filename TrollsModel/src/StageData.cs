/*
 * A protobuf record of one stage's star count and its number of attempts.
 */
using ProtoBuf;

namespace TrollsModel {
  [ProtoContract]
  public class StageData {
    [ProtoMember(1)]
    public int Stars { get; set; }
    [ProtoMember(2)]
    public int Attempts { get; set; }
  }
}
