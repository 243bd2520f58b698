/*
 * Village debug text that shows the fixed text "Nothing" for any entity.
 */
using Brimedor.Village;

namespace Brimedor.Debug
{
	public class DebugLabel : DebugVillageText
	{
		protected override string UpdateText( VillageEntity entity )
		{
			return "Nothing";
		}
	}
}
