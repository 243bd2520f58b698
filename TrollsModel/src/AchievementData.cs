/*
 * A protobuf record holding one achievement's name, completion percent and state, with a one-line
 * text form.
 */
using ProtoBuf;

namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class AchievementData {
    [ProtoMember(1)]
    public string Name;
    [ProtoMember(5)]
    public float PercentComplete;
    [ProtoMember(6)]
    public AchievementState State;

    public override string ToString() {
      // The percent prints with three decimals, so Name "a", 12.5 and Achieved give "a 12.500%
      // Achieved".
      return string.Format("{0} {1:0.000}% {2}", Name, PercentComplete, State);
    }

    public enum AchievementState {
      Available,
      InProgress,
      Achieved,
      Viewed
    }
  }
}
