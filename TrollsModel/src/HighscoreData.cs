/*
 * A protobuf wrapper for one integer score, whose text form is just the number.
 */
using ProtoBuf;

namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class HighscoreData {
    [ProtoMember(1)]
    public int IntScore;

    public override string ToString() {
      return IntScore.ToString();
    }
  }
}
