/*
 * Drives one level button on the campaign map. It shows the level's state through icon objects,
 * stars and a number label. On click it sends a stage-select request to the login server, then
 * fades out and loads army selection. UpdateLayout reads the assigned Level: a newly unlocked
 * level has its unlock completed and then plays a delayed effect, and any other level has its
 * availability, golden flag and stars mapped to icons. Level must be set before UpdateLayout or
 * OnClick runs.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Campaign
{	
	[SelectionBase, ExecuteInEditMode]
	public class LevelButton : BehaviourExt 
	{
		[SerializeField]
		private GameObject unavailable;
		[SerializeField]
		private GameObject available;
		[SerializeField]
		private GameObject completed;

	    [SerializeField]
	    private GameObject unlocked;

		[SerializeField]
		private IntLabel label;

		[SerializeField]
		private ButtonContent button;

		[SerializeField]
		private GameObject starContent;

		[SerializeField]
		private GameObject star1;

		[SerializeField]
		private GameObject star2;
		
		[SerializeField]
		private GameObject star3;

		public int index;

        private GeneratedLevel generatedLevel;

		public ButtonContent Button
		{	get {	return button;	}
			set {	button = value;	}
		}

		public Levels.Level Level
        {	get;
            set;
        }

		// assumes every button has an absolute position
		public void UpdateLayout(Vector3 position, int levelIndex)
		{	
			Transform.position = position;
			index = levelIndex;

			UpdateLayout();
		}

        /// <summary>
        /// Stars turn on cumulatively, so stars of 2 shows star1 and star2 only. The stars and the
        /// button's interactivity follow available or completed. The label shows index plus one, so
        /// index 0 reads 1, and it is hidden only when the unavailable icon is the only one shown.
        /// </summary>
        private void ToggleIcons(bool isUnavilable, bool isAvailable, bool isCompleted, int stars)
	    {
            unavailable.SetActive(isUnavilable);
            available.SetActive(isAvailable);
            completed.SetActive(isCompleted);
            starContent.SetActive(isAvailable || isCompleted);

            star1.SetActive(stars > 0);
            star2.SetActive(stars > 1);
            star3.SetActive(stars > 2);

	       Button.Interactable = isAvailable || isCompleted;

            if(label != null)
            {
	            label.Value = index + 1;
                if(unavailable.activeSelf && !available.activeSelf && !completed.activeSelf)
                {
                    label.gameObject.SetActive(false);
                } else
                {
                    label.gameObject.SetActive(true);
                }
            }
	    }

		public void UpdateLayout()
		{
		    // Without progress data nothing is changed, not even the click listener.
		    if (!GameProgress.HasInstance()) return;

		    Button.SetListener(OnClick);

		    // A newly unlocked level first shows as unavailable with no stars. One second later
		    // the coroutine shows its real state and plays the unlock effect and sound.
		    if (Level.Unlocked)
		    {
		        ToggleIcons(true, false, false, 0);

		        Levels.CompleteUnlock(Level.LevelRule);
		        StartCoroutine(WaitAndUnlockEffect(1));
		    }
		    else
		    {

		        // A golden level shows the completed icon; an available level that is not golden
		        // shows the available icon.
		        ToggleIcons(!Level.Available, Level.Available && !Level.Golden, Level.Golden, Level.Stars);
		    }
		}

	    private IEnumerator WaitAndUnlockEffect(int i)
	    {
	        yield return new WaitForSeconds(i);
	        ToggleIcons(!Level.Available, Level.Available && !Level.Golden, Level.Golden, 0);
            var effect = PoolService.GetVisualEffect(unlocked, transform, Transform.position);
            Sound.Instance.PlayUnlockLevel();

        }

	    [UsedImplicitly]
		public void OnClick()
		{
		    if (Level == null)
		    {
                Log.ErrorNullRef("GUI", "level");
		        return;
		    }
		    if (Level.LevelRule == null)
		    {
		        Log.ErrorNullRef("GUI", "level.LevelRule");
		        return;
		    }
		    if (!Level.Available)
		    {
		        return;
		    }

            // Turned off before the server request so further clicks have no effect while it is
            // pending.
            Button.Interactable = false;

			Sound.Instance.PlaySelectLevel();

			var req = new SelectStageRequest
			              {
			                  Name = Level.LevelRule.Name,
			                  Reward = "Default",
			                  PowerLevel = Level.LevelRule.EnemyLevel,
                              Tutorial = Levels.IsTutorial(Level.LevelRule)
			              };

			// The response is not inspected; the callback starts the fade and army selection
			// whenever it runs.
			LoginServer.Execute("Stage/Select", req, response =>
			                                         {
				                                     StartCoroutine(OpenArmySelection());
			                                         });
		}

	    private IEnumerator OpenArmySelection()
	    {
	        if (FadeToBlack.HasInstance())
	        {
	            yield return FadeToBlack.Instance.HideGame();
	        }

	        // The seed is read after the select request has answered, and the generated level is
	        // kept in a field before being passed to the scene load.
	        var seed = LoginServer.Instance.Account.CurrentStageSeed;
	        generatedLevel = Templates.Instance.GenerateLevel(Level.LevelRule, seed);
	        SceneService.LoadArmySelection(generatedLevel, FinishSelectStageTutorial);
	    }

	    private void FinishSelectStageTutorial()
	    {
	        // Runs after army selection loads and closes the current tutorial only when its action
	        // is stage selection in the chapter location.
	        if (Tutorials.IsCurrentTutorialActionId(TrollsModel.LocationType.Chapter,
	            TrollsModel.TutorialRules.ActionId.SelectStage))
	        {
	            Tutorials.FinishCurrentTutorial();
	        }
	    }

	    public void ShowTutorial(Camera pointCamera, TrollsModel.TutorialRules.TutorialActionRule rule, string textKey)
	    {
	        Button.ShowTutorial(pointCamera, rule, textKey);
	    }
    }
}
