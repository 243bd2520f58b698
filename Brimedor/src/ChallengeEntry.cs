/*
 * Shows one challenge in a list. UpdateLayout fills the texts from the assigned Challenge, toggles
 * the locked, completed and coming-soon views, and shows the enemy level of the next playable
 * stage. A click asks the server to select the first available, uncompleted stage. On the reply it
 * fades out, pops the UI stack and loads army selection with a level generated from the account's
 * stage seed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Brimedor;
using TrollsModel.Rules;
using static Levels;
using Polyglot;
using static Templates;
using static Challenges;
using UnityEngine.UI;

public class ChallengeEntry : BehaviourExt
{
	[SerializeField]
	LocalizedText title;

	[SerializeField]
	LocalizedText description;

	[SerializeField]
	Text level;

	[SerializeField]
	CurrencyCountPanel reward;

	[SerializeField]
	ButtonContent button;

	[SerializeField]
	GameObject normal;

	[SerializeField]
	GameObject completed;

	[SerializeField]
	GameObject locked;

	[SerializeField]
	LocalizedText requirementValue;

	[SerializeField]
	ProgressSlider progress;

	[SerializeField]
	GameObject comingSoon;

	[SerializeField]
	GameObject vikingLevelLabel;

	[SerializeField]
	GameObject WinIcon;

	[SerializeField]
	GameObject completedFrame;

	public Challenge Challenge { get; set; }

	public void UpdateLayout()
	{
		if (Challenge == null)
		{
			Log.WarnNullRef("Challenge", "Challenge", this);
			return;
		}

		title.Key = Challenge.NameLocalizationKey;
		description.Key = Challenge.DescLocalizationKey;

		LevelRule nextLevel = GetFirstUnplayedLevel();
		// The enemy level comes from a template generated for the next stage. With no playable
		// stage, the level text is left empty.
		Template levelInfo = nextLevel != null ? Singleton<Templates>.Instance.GenerateLevelInfo(nextLevel) : null; 

		// The reward shows zero tickets, snapped straight to the target value instead of counting
		// up.
		reward.UpdateTickets(0);
		reward.JumpToTargetValues();
		reward.Update();
		progress.UpdateChallenge(Challenge);

		bool isUnlocked = !Challenge.IsLocked;
		bool isCompleted = IsCompleted();
		normal.SetActive(isUnlocked);
		button.Content.SetActive(isUnlocked && nextLevel != null);
		completed.SetActive(isCompleted);
		completedFrame.SetActive(isCompleted);
		locked.SetActive(!isUnlocked);
		comingSoon.SetActive(Challenge.ComingSoon);
		// A locked challenge shows the requirement of its campaign's first chapter.
		if(!isUnlocked && Challenge.Campaign.Chapters[0] != null)
		{
			requirementValue.Key = Levels.GetChapterRequirementText(Challenge.Campaign.Chapters[0]);
		}

		level.text = levelInfo != null ? levelInfo.EnemyLevel.ToString() : string.Empty;

		vikingLevelLabel.SetActive(!isCompleted);
		WinIcon.SetActive(isCompleted);

		button.SetListener(OnClick);

	}

	/// <summary>
	/// Treats the challenge as completed when its last stage is completed.
	/// </summary>
	bool IsCompleted()
	{
		var levels = Challenge.Stages;
		return Levels.GetLevel(levels[levels.Count-1]).Completed;
	}

	bool IsUnlocked()
	{
		var levels = Challenge.Stages;
		return Levels.GetLevel(levels[0]).Unlocked;
	}

	/// <summary>
	/// Returns the first stage in list order that is Available and not Completed. Returns null when
	/// no stage meets both conditions.
	/// </summary>
	LevelRule GetFirstUnplayedLevel()
	{
		var levels = Challenge.Stages;
		for(int i = 0; i < levels.Count; ++i)
		{
			var level = Levels.GetLevel(levels[i]);
			if(level.Available && !level.Completed)
			{
				return levels[i];
			}
		}
		return null;
	}

	void OnClick()
	{
		Sound.Instance.PlaySelectLevel();
		var level = GetFirstUnplayedLevel();

		if (level == null)
		{
			Debug.LogError("No available challenge level for this challenge.");
			return;
		}

		var request = new SelectStageRequest
		{
			Name = level.Name,
			Reward = "Default",
			PowerLevel = level.EnemyLevel,
			Tutorial = Levels.IsTutorial(level)
		};

		// The scene changes only after the server answers. The response itself is not read.
		LoginServer.Execute("Stage/Select", request, 
			(PlayerResponse response) =>
			{
				StartCoroutine(OpenArmySelection(level));
			}
			);
	}

	IEnumerator OpenArmySelection(LevelRule rule)
	{
		if (FadeToBlack.HasInstance())
		{
			yield return FadeToBlack.Instance.HideGame();
		}

		// Pops the current UI screen after the fade and before army selection loads.
		UIStack.Stack.Pop();

		// The level is generated from the account's stage seed, read after the select request has
		// returned.
		var seed = LoginServer.Instance.Account.CurrentStageSeed;
		var generatedLevel = Templates.Instance.GenerateLevel(rule, seed);
		SceneService.LoadArmySelection(generatedLevel);
	}
}
