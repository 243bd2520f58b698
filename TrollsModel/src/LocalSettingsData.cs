/*
 * A protobuf record of per-device preferences plus the nested debug settings; Reset puts them back
 * to their defaults.
 */
using System.Collections.Generic;
using ProtoBuf;
using TrollsModel.Push;

namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class LocalSettingsData {
    [ProtoMember(3)]
    public DebugSettingsData Debug;
    [ProtoMember(4)]
    public float MusicVolume;
    [ProtoMember(5)]
    public float SoundVolume;
    [ProtoMember(6)]
    public bool Vibrate;
    [ProtoMember(7)]
    public int Language;
    [ProtoMember(8)]
    public bool Healthbars;
    [ProtoMember(9)]
    public bool DamageNumbers;
    [ProtoMember(10)]
    public bool MojoNumbers;
    [ProtoMember(11)]
    public float UIVolume;

    /// <summary>
    /// Builds a fresh DebugSettingsData with new, so its field initializers run. Language and
    /// PushEnabled are left untouched.
    /// </summary>
    public void Reset() {
      Debug = new DebugSettingsData();
      MusicVolume = 1;
      SoundVolume = 1;
      UIVolume = 1;
      Vibrate = true;
      Healthbars = true;
      DamageNumbers = true;
      MojoNumbers = false;
    }

    /// <summary>
    /// Has an initializer, but because of SkipConstructor a deserialized instance gets a dictionary
    /// only from the data.
    /// </summary>
    [ProtoMember(12)]
    public Dictionary<PushType, bool> PushEnabled = new Dictionary<PushType, bool>();
  }
}
