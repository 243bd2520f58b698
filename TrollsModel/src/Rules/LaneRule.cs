/*
 * Describes a named lane as an inclusive row range and column range; PostProcess then derives the
 * row and column counts.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LaneRule : INamedRule, IPostProcess
	{
		#region Properties

		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public int MinRow;
		[ProtoMember(3)]
		public int MaxRow;
		[ProtoMember(4)]
		public int MinColumn;
		[ProtoMember(5)]
		public int MaxColumn;

		public int RowCount { get; private set; }
		public int ColumnCount { get; private set; }
		#endregion

		#region Interface IPostProcess

		/// <summary>
		/// The counts are not serialized, so they stay zero until this runs. Bounds are inclusive:
		/// MinRow 2 and MaxRow 5 give RowCount 4.
		/// </summary>
		public void PostProcess()
		{
			RowCount = MaxRow - MinRow + 1;
			ColumnCount = MaxColumn - MinColumn + 1;
		}

		#endregion
	}
}
