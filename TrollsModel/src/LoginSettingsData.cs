// ReSharper disable DelegateSubtraction
// ReSharper disable InconsistentNaming
using System.Collections.Generic;
using ProtoBuf;


namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class LoginSettingsData {
    [ProtoMember(1)]
    public string PlayerId;
    /// <summary>
    /// Maps each DeploymentType to a player id. Nothing initializes it, so it stays null until
    /// assigned or read.
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<DeploymentType, string> PlayerIds;
  }
}
