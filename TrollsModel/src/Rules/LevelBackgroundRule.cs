/*
 * Serialized background for a named level: a sprite name plus color and ground strings, with no
 * logic.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LevelBackgroundRule : INamedRule
	{
		#region Properties

		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public string Sprite { get; set; }
		[ProtoMember(3)]
		public string Color;
		[ProtoMember(4)]
		public string Ground;
		#endregion
	}
}
