/*
 * Village debug text showing a harvester's stored amount against its level's currency capacity,
 * with the fill ratio as a percentage.
 */
using Brimedor.Village;
using TrollsModel.Rules;

namespace Brimedor.Debug
{
	public class DebugResourceCount : DebugVillageText
	{
		protected override string UpdateText( VillageEntity entity )
		{
			Upgrade upgrade = entity.Upgrade;
			BuildingLevelRule levelRule = BuildingService.LevelRule( upgrade );
			if ( levelRule == null )
			{
				Log.WarnNullRef( "Village", "levelRule", this );
				return string.Empty;
			}

			CurrencyValue harvestAmount = upgrade.HarvestAmount;
			// For example, 500 of 2000 gives 0.25, which P1 shows as 25.0%. Float division means a
			// capacity of zero gives infinity or NaN instead of an exception.
			float proc = ( float ) harvestAmount.Value / levelRule.CurrencyCapacity;
			return string.Format( "{0:N0} / {1:N0} {2}\n{3:P1}", harvestAmount.Value, levelRule.CurrencyCapacity, harvestAmount.FormattedType(), proc );
		}

		protected override bool IsRendering( VillageEntity entity )
		{
			CurrencyValue harvestAmount = entity.Upgrade.HarvestAmount;
			// Hides the text when the harvest amount is negative.
			return base.IsRendering( entity ) && harvestAmount.Value >= 0;
		}
	}
}
