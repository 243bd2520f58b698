/*
 * Village debug text showing how many player entities of the entity's upgrade type are unlocked
 * out of the total, such as "3 / 5 Unlocked".
 */
using Brimedor.Village;
using TrollsModel.Rules;

namespace Brimedor.Debug
{
	public class DebugUpgradeTypeCount : DebugVillageText
	{
		protected override string UpdateText( VillageEntity entity )
		{
			int total = PlayerEntityService.Count( entity.UpgradeType );
			int unlocked = PlayerEntityService.CountUnlocked( entity.UpgradeType );
			return string.Format( "{0} / {1} Unlocked", unlocked, total );
		}
	}
}
