/*
 * Holds a unit's four sound event paths; PostProcess derives all of them from Name.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UnitSoundRule : INamedRule, IPostProcess
	{
		#region Properties

		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public string Spawn { get; set; }
		[ProtoMember(3)]
		public string Death { get; set; }
		[ProtoMember(4)]
		public string Celebrate { get; set; }
		[ProtoMember(5)]
		public string Select { get; set; }

		#endregion

		#region Overriden methods

		public override string ToString()
		{
			return ToStringUtil.ToString(this);
		}

		#endregion

		#region Interface IPostProcess

		public void PostProcess()
		{
			// Overwrites all four paths, so Name must be set first; e.g. Name Archer gives
			// Units/Archer/Spawn, Units/Archer/Death and so on.
			Spawn = "Units/" + Name + "/Spawn";
			Death = "Units/" + Name + "/Death";
			Celebrate = "Units/" + Name + "/Celebrate";
			Select = "Units/" + Name + "/Select";
		}

		#endregion
	}
}
