/*
 * Shows one campaign level as a button: assigning Level sets its localized title and tints the
 * button by the level's state. A click builds a playable level from the level's rule and loads
 * army selection for it.
 */
using UnityEngine;
using UnityEngine.UI;
using TrollsModel;
using TrollsModel.Rules;
using Polyglot;
using Brimedor.Debug;

namespace Brimedor.Campaign.UI
{
	public class LevelEntry : MonoBehaviour
	{
		[SerializeField]
		public LocalizedText nameText;

		[SerializeField]
		public Button button;

		[SerializeField]
		public Text buttonText;

		[SerializeField]
		private Color AvailableColor;

		[SerializeField]
		private Color UnavailableColor;

		[SerializeField]
		private Color CompletedColor;

		private Levels.Level level;

		public Levels.Level Level 
		{ 
			private get { return level; }
			set
			{
				level = value;

				Levels.UpdateLevelTitle(level.LevelRule, nameText);

				// Completed takes precedence: a completed level gets CompletedColor even if it is
				// not Available, and only unfinished levels pick between the available and
				// unavailable colors.
				var buttonColor = CompletedColor;
				if (!level.Completed)
				{
					buttonColor = level.Available ? AvailableColor : UnavailableColor;
				}

				button.image.color = buttonColor;
			}
		}

		public void OnClick()
		{
			// Both level and its rule are checked because OpenArmySelection reads Level.LevelRule;
			// a missing one logs an error and ends the click.
			if (level == null)
			{
				Log.ErrorNullRef("GUI", "level");
				return;
			}

			if (level.LevelRule == null)
			{
				Log.ErrorNullRef("GUI", "level.LevelRule");
				return;
			}

			OpenArmySelection();
		}

        private void OpenArmySelection()
        {
			var Level = Singleton<Templates>.Instance.GenerateLevel(this.Level.LevelRule, 0);
			SceneService.LoadArmySelection(Level, null);
			// HasInstance is checked first, so the debug popup's Campaign tab is toggled only when
			// a popup already exists.
			if (Singleton<DebugPopup>.HasInstance())
			{
				Singleton<DebugPopup>.Instance.Toggle(DebugPopup.TabIndex.Campaign);
			}
		}
	}
}
