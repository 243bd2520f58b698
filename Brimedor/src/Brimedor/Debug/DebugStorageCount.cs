/*
 * Village debug text listing, for each currency a storage building's level holds, the player's
 * current amount against that capacity and the fill ratio.
 */
using System.Text;
using Brimedor.Village;
using TrollsModel;
using TrollsModel.Rules;

namespace Brimedor.Debug
{
	public class DebugStorageCount : DebugVillageText
	{
		protected override string UpdateText( VillageEntity entity )
		{
			BuildingLevelRule levelRule = BuildingService.LevelRule( entity.Upgrade );
			if ( levelRule == null )
				return string.Empty;

			var storage = levelRule.Storage;
			if ( storage == null )
				return string.Empty;

			var builder = new StringBuilder( 10 );
			foreach ( var keyValuePair in storage )
			{
				int current = Currencies.Get( keyValuePair.Key );
				// For example, 300 of 1200 gives 0.25, shown as 25.0%. Each entry takes two lines,
				// because the format's newline is followed by AppendLine.
				float proc = ( float ) current / ( float ) keyValuePair.Value;
				builder.AppendLine( string.Format( "{0:N0} / {1:N0} {2}\n{3:P1}", current, keyValuePair.Value, CurrencyValue.Format( keyValuePair.Key ), proc ) );
			}

			return builder.ToString();
		}
	}
}
