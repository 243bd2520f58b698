/*
 * Protobuf-serialized gem rates per minute, hour, day and week, tagged 1 to 4.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class TimeConversionRule
	{
		[ProtoMember(1)]
		public int GemsPerMinute;

		[ProtoMember(2)]
		public int GemsPerHour;

		[ProtoMember(3)]
		public int GemsPerDay;

		[ProtoMember(4)]
		public int GemsPerWeek;
	}
}
