/*
 * Static debug commands that work on the global GameProgress and Stage singletons: resetting or
 * clearing saved progress, forcing level completion and damaging vikings. Several of them check
 * HasInstance first and do nothing when no stage or progress exists.
 */
using System;
using UnityEngine;
using JetBrains.Annotations;
using Random = UnityEngine.Random;

namespace Brimedor.Debug
{
    public static class DebugLibrary
    {
        public static void Reset() {
            GameProgress.Instance.DebugReset();
        }

        public static void CompleteNextCampaignLevel () {
        }

        public static void CompleteCurrentLevel(int score) {
            // Outside the Playing state every viking is killed and the stage completes the level
            // with the given score. Otherwise the current rule level is marked completed by name
            // with 1, and score is not used.
            if (Stage.HasInstance() && Stage.Instance.GameState != null && Stage.Instance.GameState.State != GameState.GameStateType.Playing) {
                Stage.KillAllVikings();
                Stage.Instance.DebugCompleteCurrentLevel(score);
            } else {
                if (Stage.HasInstance() && Stage.Instance.LevelRule != null) {
                    var ruleLevel = Stage.Instance.LevelRule;
                    var name = ruleLevel.Name;
                    Levels.Complete(name, 1);
				}
            }
        }

		/// <summary>
		/// Outside the Playing state this only kills every viking; nothing else is recorded.
		/// </summary>
		public static void CompleteCampaign () {
			if (Stage.HasInstance() && Stage.Instance.GameState != null && Stage.Instance.GameState.State != GameState.GameStateType.Playing) {
				Stage.KillAllVikings();
			}
		}

		public static void CompleteChapter() {
			if (Stage.HasInstance() && Stage.Instance.GameState != null && Stage.Instance.GameState.State != GameState.GameStateType.Playing) {
				Stage.KillAllVikings();
			}
		}

        public static void NullProgressData() {
            if (!GameProgress.HasInstance()) {
                return;
            }

            GameProgress.ClearProgress();
        }

        public static void InflictDamageAllVikings(int damage) {
            if (!Stage.HasInstance() || Stage.Instance.Registry == null) {
                return;
            }

            // Null entries are skipped; every other viking takes one hit of the given damage.
            var list = Stage.Instance.Registry.FindVikings();
            for (int i = 0; i < list.Count; i++) {
                var target = list[i];
                if (target != null) {
                    target.Hit(new HitArgs {Damage = damage});
                }
            }
        }

        /// <summary>
        /// Reads Stage.Instance without a HasInstance check, so a live stage is required; a null
        /// boss is ignored.
        /// </summary>
        public static void Inflict200Boss()
        {
            Viking target = Stage.Instance.Boss;
            if (target != null) {
                target.Hit(new HitArgs { Damage = 200 });
            }
        }
    }
}
