/*
 * Yearly date window given as month and day bounds; ToString pads each to two digits, so March 5
 * to December 31 prints Dates: 0305-1231.
 */
using ProtoBuf;

namespace TrollsModel.Rules {
	[ProtoContract(SkipConstructor = true)]
	public class YearlyTimedContentRule {
		[ProtoMember (1)]
		public int FromMonth { get; set; }

		[ProtoMember (2)]
		public int FromDay { get; set; }

		[ProtoMember (3)]
		public int ToMonth { get; set; }

		[ProtoMember (4)]
		public int ToDay { get; set; }

		public override string ToString() {
			return string.Format("Dates: {0:00}{1:00}-{2:00}{3:00}", FromMonth, FromDay, ToMonth, ToDay);
		}
	}
}
