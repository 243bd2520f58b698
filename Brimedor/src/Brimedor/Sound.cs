/*
 * Central sound player. Audio item names assigned in the inspector are played through
 * AudioController, and the SFX and UI volumes stored in LocalSettings are pushed to
 * AudioController categories. Volumes are applied once the settings finish loading and again
 * whenever a volume property is set. The nested serializable classes group related sound names and
 * route playback back through the singleton's Play, so every path shares its empty-name guard.
 * Fades run as coroutines on this component.
 */
using System.Collections;
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor
{
    public class Sound : ServiceSingleton<Sound>
    {
        [SerializeField]
        CollectSounds collect;
        [SerializeField]
        GUISounds gui;
        [Audio, SerializeField]
        string unlockLevel;
        [Audio, SerializeField]
        string selectLevel;
        [Audio, SerializeField]
        string guideTalk;
        [Audio, SerializeField]
        string guideClose;
        [Audio, SerializeField]
        string fireworks;
        [Audio, SerializeField]
        string raidWarning;
        [Audio, SerializeField]
        List<string> stars;
        [SerializeField]
        AnimationCurve fadeOut;
        [TwoColumnList("upgradeType", "audio"), SerializeField]
        List<UpgradeSound> offCooldown = new List<UpgradeSound>(5);

        /// <summary>
        /// AudioController categories that follow the SFX volume setting; adding a category name
        /// here puts that category under the same setting.
        /// </summary>
        readonly List<string> sfxCategories = new List<string>
        {                                    
            "Sfx",
        };

        /// <summary>
        /// Categories driven by the UI volume setting, applied the same way as the SFX list.
        /// </summary>
        readonly List<string> uiCategories = new List<string>
        {
            "UI",
        };

        public float SfxVolume
        {
            get
            {
                return LocalSettings.Instance.SfxVolume;
            }
            // Stores the value in LocalSettings first, because UpdateSfxSound reads the volume
            // back from there rather than using value.
            set
            {
                LocalSettings.Instance.SfxVolume = value;
                UpdateSfxSound();
            }
        }

        public float UIVolume
        {
            get
            {
                return LocalSettings.Instance.UIVolume;
            }
            set
            {
                LocalSettings.Instance.UIVolume = value;
                UpdateUISound();
            }
        }

        protected override void InitializeService()
        {
            // Volumes are applied only after LocalSettings reports it has loaded, so the
            // categories receive the stored values.
            LocalSettings.Instance.ListenForSettingsLoaded(OnSettingsLoaded);
        }

        void OnSettingsLoaded()
        {
            UpdateSfxSound();
            UpdateUISound();
        }

        /// <summary>
        /// Sets every category in sfxCategories to the same current SFX volume; with an empty list
        /// nothing changes.
        /// </summary>
        void UpdateSfxSound()
        {
            float sfxVolume = LocalSettings.Instance.SfxVolume;

            for (int i = 0; i < sfxCategories.Count; i++)
            {
                string category = sfxCategories[i];
                AudioController.SetCategoryVolume(category, sfxVolume);
            }
        }

        void UpdateUISound()
        {
            float uiVolume = LocalSettings.Instance.UIVolume;

            for (int i = 0; i < uiCategories.Count; i++)
            {
                string category = uiCategories[i];
                AudioController.SetCategoryVolume(category, uiVolume);
            }
        }

        /// <summary>
        /// Null or empty names are ignored, so an unassigned inspector field plays nothing instead
        /// of reaching AudioController.
        /// </summary>
        public void Play(string audioItemName)
        {
            if (!string.IsNullOrEmpty(audioItemName))
            {
                AudioObject audio = AudioController.Play(audioItemName);
            }
        }

        /// <summary>
        /// Uses the same guard as Play and passes pitchModifier on to AudioController.Play.
        /// </summary>
        public void PlayPitch(string audioItemName, float pitchModifier)
        {
            if (!string.IsNullOrEmpty(audioItemName))
            {
                AudioObject audio = AudioController.Play(audioItemName, pitchModifier);
            }
        }

        public void FadeOutAudioItem(string audioItemName)
        {
            if (!string.IsNullOrEmpty(audioItemName))
            {
                AudioItem item = AudioController.GetAudioItem(audioItemName);
                // Names unknown to AudioController are skipped without starting a fade.
                if(item != null)
                {
                    StartCoroutine(AnimateAudioVolume(item, fadeOut));                    
                }
            }
        }

        public void PlayRaidWarning()
        {
            Play(raidWarning);    
        }

        /// <summary>
        /// Samples the curve by elapsed time, one step per frame, until time passes 1, so the fade
        /// lasts about one second whatever span the curve's keys cover. Example: at 60 frames per
        /// second the loop runs about 61 times, taking Volume from curve(0) to roughly curve(1).
        /// Afterwards the item's Volume stays at the last sampled value.
        /// </summary>
        IEnumerator AnimateAudioVolume(AudioItem item, AnimationCurve curve)
        {
            float time = 0;
            while(time <= 1)
            {
                item.Volume = curve.Evaluate(time);
                yield return null;
                time += Time.deltaTime;
            }
        }
        
        public void Stop(string audioItemName)
        {
            if (!string.IsNullOrEmpty(audioItemName))
            {
                bool stopped = AudioController.Stop(audioItemName);
            }
        }

        public void PlayUpgradeCollect()
        {
            collect.PlayUpgrade();
        }

        public void PlayClick()
        {
            Play(gui.Click);
        }

        public void PlayOpenWindow()
        {
            Play(gui.OpenWindow);
        }

        public void PlayCloseWindow()
        {
            Play(gui.CloseWindow);
        }

        public void PlaySelect()
        {
            Play(gui.Select);
        }

        public void PlayGemPurchase()
        {
            Play(gui.PurchaseGems);
        }

        public void PlaySpendGems()
        {
            Play(gui.SpendGems);
        }

        public void PlayFightButton()
        {
            Play(gui.Fight);
        }

        public void PlayPlacementFailed()
        {
            Play(gui.PlacementFailed);
        }

        public void PlayPlacement()
        {
            Play(gui.Placement);
        }

        public void PlaySellTroll()
        {
            Play(gui.SellTroll);
        }

        public void PlayAchievementCollect()
        {
            collect.PlayAchievement();
        }
        
        public void PlayUnlockLevel()
        {
            Play(unlockLevel);
        }

        public void PlaySelectLevel()
        {
            Play(selectLevel);
        }

        public void PlayOffCooldown(UpgradeType type)
        {
            // Takes the first non-null entry whose type matches. Later entries for the same type
            // are never used, and with no match nothing plays.
            UpgradeSound sound = this.offCooldown.FindFirstOrDefault(s => s != null && s.UpgradeType == type);
            if(sound != null)
            {
                sound.Play();
            }
        }

        public void PlayGuide()
        {
            Play(guideTalk);
        }

        public void PlayCloseGuide()
        {
            Play(guideClose);
        }

        /// <summary>
        /// Stars are counted from 1: star 1 plays stars[0] and star 3 plays stars[2]. Zero,
        /// negatives or values past the list length play nothing.
        /// </summary>
        public void PlayStar(int star)
        {
            int index = star - 1;
            if(index >= 0 && index < stars.Count)
            {
                Play(stars[index]);
            }
        }

        public void PlayFireworks()
        {
            Play(fireworks);
        }
        
        /// <summary>
        /// Pairs an upgrade type with an audio item name, edited as two columns in the inspector
        /// list.
        /// </summary>
        [System.Serializable]
        public class UpgradeSound
        {
            [SerializeField]
            UpgradeType upgradeType;
            [SerializeField]
            string audio;

            public UpgradeType UpgradeType
            {
                get
                {
                    return upgradeType;
                }

                set
                {
                    upgradeType = value;
                }
            }

            public string Audio
            {
                get
                {
                    return audio;
                }

                set
                {
                    audio = value;
                }
            }
            
            /// <summary>
            /// Goes through the singleton's Play, so an empty audio name is ignored.
            /// </summary>
            public void Play()
            {
                Instance.Play(this.Audio);
            }
        }

        /// <summary>
        /// Groups the upgrade and achievement collect sound names assigned in the inspector.
        /// </summary>
        [System.Serializable]
        public class CollectSounds
        {
            [SerializeField, Audio]
            string upgrade;
            [SerializeField, Audio]
            string achievement;

            public string Upgrade
            {
                get
                {
                    return upgrade;
                }

                set
                {
                    upgrade = value;
                }
            }

            public string Achievement
            {
                get
                {
                    return achievement;
                }

                set
                {
                    achievement = value;
                }
            }

            /// <summary>
            /// Both play methods go through the singleton and share its empty-name check.
            /// </summary>
            public void PlayUpgrade()
            {
                Instance.Play(this.Upgrade);
            }

            public void PlayAchievement()
            {
                Instance.Play(this.Achievement);
            }
        }
    }
}
