/*
 * PushTime turns its day, hour, minute and second fields into a target moment, either as an offset
 * from now or as a clock time on a shifted day. PushMessageRule couples such a time with an
 * action, conditions and a category, and derives its localization keys from Name. PushData records
 * a push type, source and upgrade name.
 */
using System;
using System.Collections.Generic;
using TrollsModel.Rules;

namespace TrollsModel.Push
{
	[ProtoBuf.ProtoContract]
	public class PushTime
	{
		[ProtoBuf.ProtoMember(1)] public int Days;
		[ProtoBuf.ProtoMember(2)] public int Hours;
		[ProtoBuf.ProtoMember(3)] public int Minutes;
		[ProtoBuf.ProtoMember(4)] public int Seconds;
		[ProtoBuf.ProtoMember(5)] public bool FromNow;

		/// <summary>
		/// FromNow picks the mode; when it is false, Hours, Minutes and Seconds act as a clock
		/// time, not a duration.
		/// </summary>
		public DateTime Time(DateTime now)
		{
			if (FromNow)
				return TimeFromNow(now);
			
			return TimeOfDay(now);
		}

		public DateTime TimeFromNow(DateTime now)
		{
			DateTime result = now.AddDays(Days);
			result = result.AddHours(Hours);
			result = result.AddMinutes(Minutes);
			result = result.AddSeconds(Seconds);

			return result;
		}

		/// <summary>
		/// Example: now at 22:15 with Days 1, Hours 8 and the rest 0 gives 08:00:00 on the next
		/// day. new DateTime throws ArgumentOutOfRangeException past 23 hours or 59 minutes or
		/// seconds, and the result has DateTimeKind.Unspecified.
		/// </summary>
		public DateTime TimeOfDay(DateTime now)
		{
			now = now.AddDays(Days);

			return new DateTime(now.Year, now.Month, now.Day, Hours, Minutes, Seconds);
		}
	}

	[ProtoBuf.ProtoContract]
	public class PushMessageRule : INamedRule, ILocalizedName, ILocalizedDesc, IPostProcess
	{
		[ProtoBuf.ProtoMember(1)]
		public string Name { get; set; }

		private string actionLocalizationKey;
		private string nameLocalizationKey;
		private string descLocalizationKey;

		[ProtoBuf.ProtoMember(4)] public PushTime Time;

		[ProtoBuf.ProtoMember(8)]
		public bool ScheduleOnStart;

		[ProtoBuf.ProtoMember(9)] public PushActionRule Action;

		public string NameLocalizationKey
		{
			get
			{
				// The key is built once and then cached: Name "daily" gives "PUSH_DAILY_NAME". A
				// null Name throws here, and later changes to Name are not reflected. The _DESC
				// and _ACTION keys below follow the same pattern.
				if(String.IsNullOrEmpty(nameLocalizationKey))
				{
					nameLocalizationKey = "PUSH_" + Name.ToUpperInvariant() + "_NAME";
				}
				return nameLocalizationKey;
			}
		}

		public string DescLocalizationKey
		{
			get
			{
				if(String.IsNullOrEmpty(descLocalizationKey))
				{
					descLocalizationKey = "PUSH_" + Name.ToUpperInvariant() + "_DESC";
				}
				return descLocalizationKey;
			}
		}

		public string ActionLocalizationKey
		{
			get
			{
				if(String.IsNullOrEmpty(actionLocalizationKey))
				{
					actionLocalizationKey = "PUSH_" + Name.ToUpperInvariant() + "_ACTION";
				}
				return actionLocalizationKey;
			}
		}

		[ProtoBuf.ProtoMember(6)]
		public List<GameProgressConditionRule> Conditions { get; set; }

		[ProtoBuf.ProtoMember(7)] public string Category { get; set; }

		public void PostProcess()
		{
			PostProcessUtil.PostProcess((INamedRule)this, "");
		}
	}
	
	[ProtoBuf.ProtoContract]
	public class PushData
	{
		[ProtoBuf.ProtoMember(1)] public PushType Type;
		[ProtoBuf.ProtoMember(2)] public PushSource Source;
		[ProtoBuf.ProtoMember(3)] public string UpgradeName;
	}
}
