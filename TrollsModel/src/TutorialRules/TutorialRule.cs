/*
 * Protobuf rule types describing tutorials. A TutorialRule names its Conditions, a Location,
 * timing limits and an Action. It can also carry a PreEvent and a PostEvent, each holding a
 * GuideRule, and an action can carry a TutorialFocusRule. Every class here skips constructors on
 * deserialization, so defaults set in code apply only to objects built in code.
 */
using System.Collections.Generic;
using System.Text;
using TrollsModel.Rules;
using ProtoBuf;

namespace TrollsModel.TutorialRules {
  [ProtoContract(SkipConstructor=true)]
  public class GuideRule {
    [ProtoMember(6)]
    public float Delay;
    [ProtoMember(7)]
    public float CloseButtonDelay;
    [ProtoMember(8)]
    public float HandTapDelay;
    
    [ProtoMember(1)]
    public string Textkey { get; set; }
    [ProtoMember(3)]
    public bool StopTime { get; set; }
    [ProtoMember(4)]
    public bool CloseOnClick { get; set; }
    [ProtoMember(5)]
    public GuidePosition Position { get; set; }

    /// <summary>
    /// These defaults (BottomLeft, and delays of 0, 0.25 and 4) apply only to guides built in code.
    /// A deserialized GuideRule keeps its type defaults for any tag the data omits.
    /// </summary>
    public GuideRule(string textkey, bool stopTime, bool closeOnClick) {
      Textkey = textkey;
      StopTime = stopTime;
      CloseOnClick = closeOnClick;
      Position = GuidePosition.BottomLeft;
      Delay = 0.0f;
      CloseButtonDelay = 0.25f;
      HandTapDelay = 4.0f;
    }
  }

  [ProtoContract(SkipConstructor=true)]
  public class TutorialFocusRule {
    [ProtoMember(1)]
    public int Diameter { get; set; }
    [ProtoMember(2)]
    public int XOffset { get; set; }
    [ProtoMember(3)]
    public int YOffset { get; set; }
    [ProtoMember(4)]
    public float Delay { get; set; }
    [ProtoMember(5)]
    public float StartDuration { get; set; }
    [ProtoMember(6)]
    public float StartDiameter { get; set; }
    [ProtoMember(7)]
    public float EndDuration { get; set; }

    /// <summary>
    /// Default and Quick are static, so they aren't serialized, and each is one shared instance:
    /// changing a property on it changes it for every rule that references it. Quick halves
    /// Default's StartDuration and EndDuration, from 2 to 1 and from 1 to 0.5.
    /// </summary>
    public static TutorialFocusRule Default = new TutorialFocusRule {
        Diameter = 300, StartDuration = 2, StartDiameter = 1500, EndDuration = 1,
    };
    public static TutorialFocusRule Quick = new TutorialFocusRule {
        Diameter = 300, StartDuration = 1, StartDiameter = 1500, EndDuration = 0.5f,
    };
  }

  [ProtoContract(SkipConstructor=true)]
  public class TutorialActionRule {
    [ProtoMember(1)]
    public ActionId Id { get; set; }
    [ProtoMember(2)]
    public string Entity { get; set; }
    [ProtoMember(3)]
    public bool Force { get; set; }
    [ProtoMember(4)]
    public bool Arrow { get; set; }
    [ProtoMember(6)]
    public bool Tap { get; set; }
    [ProtoMember(7)]
    public bool Text { get; set; }
    [ProtoMember(8)]
    public TutorialFocusRule Focus { get; set; }
    [ProtoMember(9)]
    public Push.PushType PushType { get; set; }

    /// <summary>
    /// Prints only Id, then Entity if it is non-empty, then Forced if Force is set. For example, Id
    /// X with Entity "Hut" and Force true prints {X Hut Forced}; other members are left out.
    /// </summary>
    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      sb.Append("{").Append(Id);
      if (!string.IsNullOrEmpty(Entity)) sb.Append(" ").Append(Entity);
      if (Force) sb.Append(" Forced");
      sb.Append("}");
      return sb.ToString();
    }
  }
  
  [ProtoContract(SkipConstructor=true)]
  public class TutorialEventRule {
    [ProtoMember(1)]
    public GuideRule Guide { get; set; }
    [ProtoMember(2)]
    public string Tutorial { get; set; }
    [ProtoMember(3)]
    public float Delay { get; set; }
    [ProtoMember(4)]
    public WorldmapFocusRule WorldmapFocus { get; set; }
  }

	[ProtoContract(SkipConstructor=true)]
	public class TutorialRule : INamedRule, IAnalytics, ILocalizedGuide, ISortOrder {
    /// <summary>
    /// Caches for the two localization keys. They carry no ProtoMember, so they are never
    /// serialized.
    /// </summary>
    private string guideLocalizationKey;
    private string textLocalizationkey;

		[ProtoMember(1)]
		public string Name { get; set; }
    [ProtoMember(2)]
    public List<GameProgressConditionRule> Conditions { get; set; }
    [ProtoMember(9)]
    public TutorialActionRule Action { get; set; }
    [ProtoMember(10)]
    public LocationType Location { get; set; }
    [ProtoMember(11)]
    public int MinSessionTime { get; set; }
    [ProtoMember(12)]
    public int MinDelayTime { get; set; }
    [ProtoMember(16)]
    public TutorialEventRule PreEvent { get; set; }
    [ProtoMember(17)]
    public TutorialEventRule PostEvent { get; set; }

    /// <summary>
    /// Builds "TUTORIAL_" + upper-cased Name + "_GUIDE" on first read and caches it. Name must be
    /// non-null at that point, and a later rename leaves the cached key unchanged.
    /// </summary>
    public string GuideLocalizationKey {
      get {
        if (string.IsNullOrEmpty(guideLocalizationKey)) {
          guideLocalizationKey = "TUTORIAL_" + Name.ToUpperInvariant() + "_GUIDE";
        }
        return guideLocalizationKey;
      }
    }

    /// <summary>
    /// Uses the same scheme with the suffix _TEXT; for example, Name "intro" gives
    /// TUTORIAL_INTRO_TEXT.
    /// </summary>
    public string TextLocalizationKey {
      get {
        if (string.IsNullOrEmpty(textLocalizationkey)) {
          textLocalizationkey = "TUTORIAL_" + Name.ToUpperInvariant() + "_TEXT";
        }
        return textLocalizationkey;
      }
    }

    [ProtoMember(20)]
    public int AnalyticsId { get; set; }

    [ProtoMember(21)]
    public int SortOrder { get; set; }

    [ProtoMember(22)]
    public string DelayGroup { get; set; }

    [ProtoMember(23)]
    public float PostDelay { get; set; }

    [ProtoMember(24)]
    public float MinSessionDelayTime { get; set; }

    public override string ToString() {
      return ToStringUtil.ToString(this);
    }
	}
}
