/*
 * Debug panel for tutorials. It shows the current tutorial and a sorted dropdown of tutorial rules
 * with a Play button. For each location type it lists the current tutorial and whether the
 * location was viewed. It ends with the recorded Steps, with unfinished steps in red. Refresh
 * destroys and rebuilds all items. The selection and Play button are static, so they survive the
 * rebuild.
 */
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug
{
	public class TutorialStep
	{
		public string Name { get; set; }
		public int AnalyticsId { get; set; }
		public bool Finished { get; set; }
	}

	public class DebugTutorialPanel : AbstractDebugComponentPanel< DebugTutorialPanel >
	{
		/// <summary>
		/// Static and shared, so recorded steps persist across panel rebuilds and are listed on
		/// each rebuild.
		/// </summary>
		public static readonly List< TutorialStep > Steps = new List< TutorialStep >();

		protected override void CreateComponents()
		{
			AddButton( null, "Refresh", Callback );
			AddLabel( "Current", Tutorials.CurrentTutorial != null ? Tutorials.CurrentTutorial.Name : "null" );
			List< string > keys = Rules.Tutorials.Keys.ToList();
			keys.Sort();
			// selectedTutorial restores the previous choice after a rebuild.
			AddDropdown( "Tutorials", keys, Callback, selectedTutorial );
			// Play stays disabled until a tutorial is chosen, because selectedTutorial starts
			// null.
			playButton = AddButton( null, "Play", PlayTutorial, !string.IsNullOrEmpty( selectedTutorial ) );

			string[] locationTypes = System.Enum.GetNames( typeof ( LocationType ) );
			for ( int i = 0; i < locationTypes.Length; i++ )
			{
				// The cast pairs name i with value i, which matches only when LocationType values
				// run 0, 1, 2 and so on in declaration order.
				var type = ( LocationType ) i;
				var name = locationTypes[ i ];
				TrollsModel.TutorialRules.TutorialRule tutorial = Tutorials.FindCurrentTutorial( type );
				AddLabel( name, tutorial != null ? tutorial.Name : "(null)" );
				bool viewed = GameProgress.Instance.IsLocationViewed( type, null );
				AddLabel( "Viewed", viewed ? "true" : "false" );
			}

			AddSeparator();
			AddSeparator();

			foreach ( TutorialStep step in Steps )
			{
				Text label = AddLabel( step.Name + " (" + step.AnalyticsId + ")", step.Finished.ToString() );
				label.color = step.Finished ? Color.white : Color.red;
			}
		}

		private static Button playButton;
		private static string selectedTutorial;

		private void PlayTutorial()
		{
			var tutorial = Rules.Tutorials[ selectedTutorial ];
			Singleton< Tutorials >.Instance.PlayTutorial( tutorial );
		}

		private void Callback( int arg0 )
		{
			// The keys are sorted the same way as the dropdown, so the index maps to the shown
			// entry; for example keys B, A sort to A, B, and index 1 selects B.
			List<string> keys = Rules.Tutorials.Keys.ToList();
			keys.Sort();
			selectedTutorial = keys[ arg0 ];
			playButton.interactable = !string.IsNullOrEmpty( selectedTutorial );
		}

		private void Callback()
		{
			// Rebuilds the whole panel so labels reflect current tutorial and step state.
			DestroyItems();
			CreateComponents();
		}
	}
}
