/*
 * Runs the opening lesson on the first tutorial level. It shows a welcome guide with sound effects
 * muted, then a guided Pyroblast cast at a set cell, then an ultimate introduction, and ends with
 * an automatic ultimate cast and the removal of all vikings. The spell step and the ultimate
 * introduction each raise the pause count while they run and lower it afterwards.
 */
using System.Collections;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class SpellTutorialStage : TutorialStage {
		[RuleName ("Levels"), SerializeField]
		string levelName = "Tutorial1_1";
		[RuleName ("Spells"), SerializeField]
		string spellName = "TutorialPyroblast";
		[RuleName ("Spells"), SerializeField]
		string ultimateName = "TutorialRagnarok";

		[SerializeField]
		Vector2 grid;

		UpgradeRule ultimateUpgradeRule;

		float soundVolume;

		protected override bool ShouldPlayThisTutorial (LevelRule levelRule) {
			return levelRule.Name == levelName;
		}

		protected override void SetupTutorial () {
			// The volume is saved here and restored only after the welcome guide closes.
			soundVolume = Sound.Instance.SfxVolume;
			Sound.Instance.SfxVolume = 0;

			SetSpellButtonActive (spellName, false);
			SetRecycleButtonActive (false);
			SetMojoActive (false);
			SetPauseButtonActive (false);
			WaveProgressBar.Instance.Hide ();
			// Looked up once here and used for the final cast.
			ultimateUpgradeRule = Upgrades.GetUpgradeRule (ultimateName);
		}

		protected override void DoStopTutorial () {
			base.DoStopTutorial ();
			SetPauseButtonActive (true);
		}

		protected override void StartTutorial () {
			StartCoroutine (DoTutorial ());
		}

		IEnumerator DoTutorial () {
			OpenGuide ("TUTORIAL_WELCOME_GUIDE", GuidePosition.TopLeft, true, true);
			yield return WaitForGuideToClose ();
			Sound.Instance.SfxVolume = soundVolume;
			yield return WaitForSeconds (4f);
			Pause.Instance.PauseCount++;
			yield return StartCoroutine (ShowSpellTutorial ("TUTORIAL_USE_SPELL_GUIDE", spellName, grid));
			Pause.Instance.PauseCount--;
			yield return WaitForSeconds (4f);
			Pause.Instance.PauseCount++;
			OpenGuide ("TUTORIAL_INTRO_USE_ULTIMATE", GuidePosition.Center, true, true);
			yield return WaitForGuideToClose ();
			Pause.Instance.PauseCount--;
			// Casts the tutorial ultimate at the origin.
			Stage.Instance.UseSpell (Vector2.zero, ultimateUpgradeRule, false);
			yield return WaitForSeconds (2f);
			// Two seconds after the cast, any vikings still present are removed.
			KillAllVikings ();
		}
	}
}
