/*
 * Serialized rule for a named piece of timed content. It holds a category, day counts since
 * account creation and since the last premium purchase, optional yearly and weekly windows, a
 * campaign, a chapter index and a holiday event, plus a compact text form.
 */
using System;
using System.Text;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class TimedContentRule : INamedRule
	{

		#region Properties

		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public TimedContentCategory Category { get; set; }
		[ProtoMember(3)]
		public int DaysSinceAccountCreation { get; set; }
		[ProtoMember(4)]
		public int DaysSinceLastPremiumPurchase { get; set; }

		[ProtoMember(6)]
		public YearlyTimedContentRule Yearly;

		[ProtoMember(7)]
		public WeeklyTimedContentRule Weekly;

		[ProtoMember(9)]
		public string Campaign;

		[ProtoMember(10)]
		public int ChapterIndex;

		[ProtoMember(11)]
		public HolidayEventType HolidayEvent;

		#endregion


		#region Override methods

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			// The header and every optional part end with a comma and space, so the two characters
			// trimmed below are always there. A ChapterIndex of zero or less is left out; Name A,
			// Category X and ChapterIndex 3 give {A, X, ChapterIndex=3}.
			sb.Append("{").Append(Name).Append(", ").Append(Category).Append(", ");
			if (Yearly != null) sb.Append("Yearly=").Append(Yearly).Append(", ");
			if (Weekly != null) sb.Append("Weekly=").Append(Weekly).Append(", ");
			if (!String.IsNullOrEmpty(Campaign)) sb.Append("Campaign=").Append(Campaign).Append(", ");
			if (ChapterIndex > 0) sb.Append("ChapterIndex=").Append(ChapterIndex).Append(", ");
			sb.Length -= 2;
			sb.Append("}");

			return sb.ToString();
		}

		#endregion
	}

}
