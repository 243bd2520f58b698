/*
 * Debug panel that clears its items and adds nine buttons, Chest#0 to Chest#8, each passing its
 * index to Chests.Open.
 */
using System.Diagnostics;

namespace Brimedor.Debug
{
	public class DebugLootPanel : AbstractDebugComponentPanel< DebugLootPanel >
	{
		protected override void CreateComponents()
		{
			DestroyItems();
			for ( int i = 0; i < 9; i++ )
			{
				// Copying the loop counter gives each lambda its own index; capturing i directly
				// would give every button the final value, 9.
				int chestIndex = i;
				AddSettingsButton( "Chest#" + i, () => OpenChest( chestIndex ) );
			}
		}

		[ Conditional( "DEBUG" ) ]
		private void Update()
		{
		}

		private void OpenChest( int chestIndex )
		{
			Chests.Open( chestIndex );
		}
	}
}
