/*
 * Serialized weekly window: a day range, a week number and a cycle length, with a text form.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class WeeklyTimedContentRule
	{
		#region Properties

		[ProtoMember(1)]
		public int FromDayOfWeek { get; set; }
		[ProtoMember(2)]
		public int ToDayOfWeek { get; set; }
		[ProtoMember(3)]
		public int WeekCycleLength { get; set; }
		[ProtoMember(4)]
		public int WeekNumber { get; set; }

		#endregion

		#region Overriden methods

		public override string ToString()
		{
			// E.g. From 1, To 3, WeekNumber 2 and WeekCycleLength 4 give Days: 1-3 in week 2/4.
			return string.Format("Days: {0}-{1} in week {2}/{3}", FromDayOfWeek, ToDayOfWeek, WeekNumber, WeekCycleLength);
		}

		#endregion
	}
}
