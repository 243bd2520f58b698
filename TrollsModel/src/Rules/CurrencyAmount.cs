/*
 * Protobuf records that pair a currency with either a single amount or a list of amounts;
 * ServerTimerRule.TicketCosts uses CurrencyAmounts.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class CurrencyAmount
	{
		[ProtoMember(1)]
		public Currency Currency { get; set; }

		[ProtoMember(2)]
		public int Amount { get; set; }
	}

	[ProtoContract(SkipConstructor = true)]
	public class CurrencyAmounts
	{
		[ProtoMember(1)]
		public Currency Currency { get; set; }

		[ProtoMember(2)]
		public List<int> Amounts { get; set; }
	}
}
