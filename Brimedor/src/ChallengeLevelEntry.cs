/*
 * Shows one numbered stage of a challenge and lets the player start it. Setting LevelRule looks up
 * the matching Level. UpdateLayout then shows the enabled, completed or disabled view from that
 * Level's state. A click selects the stage on the server and then loads army selection with a
 * level generated from the account's stage seed.
 */
using UnityEngine;
using System.Collections;
using Brimedor;
using TrollsModel.Rules;
using UnityEngine.UI;
using static Levels;

public class ChallengeLevelEntry : BehaviourExt
{
	[SerializeField]
	Text enabledText;

	[SerializeField]
	Text disabledText;

	[SerializeField]
	Text completedText;

	[SerializeField]
	ButtonContent enabledButton;

	[SerializeField]
	ButtonContent completedButton;

	[SerializeField]
	GameObject disableButton;

	Level level;

	public LevelRule LevelRule
	{
		get
		{
			return level == null ? null : level.LevelRule;
		}
		set
		{
			if(value == null)
			{
				level = null;
			}
			else
			{
				level = Levels.GetLevel(value);
			}
		}
	}

	public int LevelIndex { get; set; }

	public void UpdateLayout()
	{
		if (level == null)
		{
			Log.WarnNullRef("Level", "Level", this);
			return;
		}

		// LevelIndex is zero-based, so index 0 shows as 1.
		string levelNum = (LevelIndex + 1).ToString();
		enabledText.text = levelNum;
		completedText.text = levelNum;
		disabledText.text = levelNum;

		bool isEnabled = level.Available;
		bool isComplete = level.Completed;

		enabledButton.SetListener(OnClick);
		// Exactly one of the three views is active: available and not completed, available and
		// completed, or unavailable.
		enabledButton.Content.SetActive(isEnabled && !isComplete);
		completedButton.SetListener(OnClick);
		completedButton.Content.SetActive(isEnabled && isComplete);
		disableButton.SetActive(!isEnabled);
	}

	void OnClick()
	{
		Sound.Instance.PlaySelectLevel();
		var level = LevelRule;
		var request = new SelectStageRequest
		{
			Name = level.Name,
			Reward = "Default",
			PowerLevel = level.EnemyLevel,
			Tutorial = Levels.IsTutorial(level)
		};

		LoginServer.Execute("Stage/Select", request, 
			(PlayerResponse response) =>
			{
				StartCoroutine(OpenArmySelection());
			}
		);
	}

	/// <summary>
	/// Reads LevelRule again when the server reply arrives, so it uses whatever rule is set at that
	/// moment.
	/// </summary>
	IEnumerator OpenArmySelection()
	{
		if (FadeToBlack.HasInstance())
		{
			yield return FadeToBlack.Instance.HideGame();
		}

		var seed = LoginServer.Instance.Account.CurrentStageSeed;
		var generatedLevel = Templates.Instance.GenerateLevel(LevelRule, seed);
		SceneService.LoadArmySelection(generatedLevel);
	}
}
