/*
 * Keeps a debug label above a unit showing the unit's buff status string. The Unit setter
 * refreshes the label at once, and Update refreshes it every frame. The label is shown only while
 * the StatusBars debug setting is on and the string is non-empty. While no unit is set, Update
 * hides the content.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug
{
	public class DebugStatusbar : BehaviourExt
	{
		#region Public

		public Unit Unit
		{
			private get { return unit; }
			set
			{
				// Assigning null skips the refresh; the next Update then hides the content.
				unit = value;

				if ( Unit == null )
					return;

				UpdateStatusbar();
			}
		}

		#endregion

		#region Private

		private Unit unit;

		[ SerializeField ]
		private GameObject content;

		[ SerializeField ]
		private Text statusText;

		[ UsedImplicitly ]
		private void Update()
		{
			if ( Unit == null )
			{
				content.SetActive( false );
				return;
			}

			UpdateStatusbar();
		}

		private void UpdateStatusbar()
		{
			if ( Unit == null )
				return;

			if ( Unit.Buffs == null )
				return;

			string statusString = Unit.Buffs.DebugStatusString;
			// For example, with StatusBars on and an empty status string, the content is hidden
			// and the text and position are left unchanged.
			bool show = Singleton< DebugSettings >.Instance.StatusBars && !string.IsNullOrEmpty( statusString );

			// Unity's bool conversion is false for destroyed or unassigned objects, so missing
			// references are skipped instead of throwing.
			if ( ( bool ) content )
				content.SetActive( show );

			if ( !show )
				return;

			if ( ( bool ) statusText )
				statusText.text = statusString;

			// Moves the bar to the unit's StatusbarPoint on each refresh, so it follows the unit.
			if ( ( bool ) Transform )
				Transform.position = Unit.StatusbarPoint.position;
		}

		#endregion
	}
}
