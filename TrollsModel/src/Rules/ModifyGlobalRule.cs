/*
 * Protobuf rule with an enabled flag, a global modification type and category names.
 */
using ProtoBuf;
using System.Text;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ModifyGlobalRule
	{
		[ProtoMember(1)] public bool Enabled;

		[ProtoMember(2)] public ModifyGlobalType Modification { get; set; }

		[ProtoMember(3)] public string[] Categories { get; set; }

		/// <summary>
		/// The text reflects only Modification: "ModifyGlobal_" plus the enum member name. Enabled
		/// and Categories are left out.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("ModifyGlobal_").Append(Modification);
			return sb.ToString();
		}
	}
}
