/*
 * Shows a pooled, scrollable list of profile parts for the part type passed as the state's context
 * string, titling the dialog from that type. Open subscribes to PartSelected, which closes the
 * dialog, and Close removes it. UpdateList rebuilds one entry per current achievement, wrapping
 * each in a ProfilePart and wiring its collect button. ScrollTo eases the content so a chosen
 * entry sits near the middle of the viewport.
 */
using System.Collections;
using System;
using System.Collections.Generic;

using Brimedor.StateMachine;

using Polyglot;

using TrollsModel;
using TrollsModel.Rules;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class ProfilePartSelectorPanel : StateDialogSingleton<ProfilePartSelectorPanel>
    {
        [SerializeField] private LocalizedText screenTitle;

        [SerializeField] private Transform entryContent;
        [SerializeField] private GameObject entryPrefab;

        [SerializeField] private RawImage background;

        [SerializeField] private ScrollRect scroll;
        [SerializeField] private RectTransform contentPanel;
        [SerializeField] private AnimationCurve scrollTween;
        [SerializeField] private ButtonContent close;
        [SerializeField] private float scrollTime = 0.5f;

        private readonly List<ProfilePartEntry> entries = new List<ProfilePartEntry>();
        private bool stopScrolling;

        public bool ReadyToUse { get; set; }

        protected override void Initialize()
        {
            base.Initialize();
            this.screenTitle.Key = "PROFILEPART_TITLE";
        }

        /// <summary>
        /// The handler is removed before it is added, so opening again does not subscribe it twice.
        /// The background reuses InfoPanel's current background instead of the stack context.
        /// </summary>
        protected override void Open()
        {
            this.ReadyToUse = false;

            Achievements.PartSelected -= this.OnPartSelected;
            Achievements.PartSelected += this.OnPartSelected;

            base.Open();

            // The context must be a string: it becomes part of the title key, e.g. a context of
            // "abc" gives "PROFILEPART_ABC_TITLE".
            string type = UIStack.Stack.GetContext(this.Scene.State) as string;
            background.texture = InfoPanel.currentBackground;
            this.screenTitle.Key = "PROFILEPART_" + type.ToUpper() + "_TITLE";

            close.SetListener(Close);

            this.UpdateList();
        }

        /// <summary>
        /// Waits one frame, then targets content y = clamp(-(entryY + viewport/2), 0, contentHeight
        /// - viewport). It eases along scrollTween for up to scrollTime seconds and stops within 1
        /// unit or when stopScrolling is set. scrollDone runs on every exit path.
        /// </summary>
        private IEnumerator ScrollTo(ProfilePartEntry selected, Action scrollDone)
        {
            if (selected == null)
            {
                Log.WarnNullRef("ProfilePartSelectorPanel", "Could not find part", this);
                if (scrollDone != null)
                {
                    scrollDone();
                }

                yield break;
            }

            yield return null;

            float targetY = selected.RectTransform.localPosition.y;
            float viewportHeight = this.scroll.viewport.rect.height;
            float contentHeight = this.contentPanel.rect.height;
            float top = 0;
            float bottom = contentHeight - viewportHeight;

            float y = targetY + (viewportHeight * 0.5f);

            y = Mathf.Clamp(-y, top, bottom);

            var anchoredPosition = new Vector2(this.contentPanel.anchoredPosition.x, y);
            this.stopScrolling = false;
            float time = 0;
            var from = this.contentPanel.anchoredPosition;
            while (time <= this.scrollTime)
            {
                if (Math.Abs(this.contentPanel.anchoredPosition.y - anchoredPosition.y) < 1)
                {
                    // Good enough
                    break;
                }

                if (this.stopScrolling)
                {
                    break;
                }

                this.contentPanel.anchoredPosition = Vector2.Lerp(from, anchoredPosition, this.scrollTween.Evaluate(time / this.scrollTime));

                yield return null;
                time += Time.deltaTime;
            }

            if (scrollDone != null)
            {
                scrollDone();
            }
        }

        /// <summary>
        /// Picking any part closes the dialog, which also unsubscribes this handler.
        /// </summary>
        private void OnPartSelected(AchievementLevelRule achievementLevelRule)
        {
            this.Close();
        }

        private void UpdateEntries()
        {
            for (int i = 0; i < this.entries.Count; i++)
            {
                ProfilePartEntry achievementEntry = this.entries[i];

                achievementEntry.UpdateLayout();
            }
        }

        /// <summary>
        /// Returns early until the Achievements singleton exists, then returns every entry to the
        /// pool before rebuilding, so no entry survives between rebuilds.
        /// </summary>
        private void UpdateList()
        {
            if (!Achievements.HasInstance())
            {
                return;
            }

            Achievements.UpdateProgress();

            for (int i = 0; i < this.entries.Count; i++)
            {
                ProfilePartEntry achievementEntry = this.entries[i];

                PoolService.Put(this.entryPrefab, achievementEntry.GameObject);
            }

            this.entries.Clear();

            List<Achievements.Achievement> achievements = Achievements.CurrentAchievements;

            // Sort local
            achievements.Sort(Achievements.SortAchievementStatus);

            // Unlike the achievement list, every achievement gets an entry here, with no completed
            // or availability filter.
            for (int i = 0; i < achievements.Count; i++)
            {
                var achievement = achievements[i];
                var status = new Achievements.ProfilePart(achievement);

                // Create local
                GameObject obj = PoolService.Get(this.entryPrefab, this.entryContent);
                obj.SetActive(true);
                obj.transform.SetParent(this.entryContent, false);
                var achievementEntry = obj.GetComponent<ProfilePartEntry>();
                achievementEntry.ProfilePart = status;

                achievementEntry.UpdateLayout();
                var achievementEntry1 = achievementEntry;
                // The listener captures this iteration's entry and part, so each button reports
                // its own reward transform and part.
                achievementEntry.SetCollectListener(() => OnClick(achievementEntry1.RewardTransform, status));
                this.entries.Add(achievementEntry);
            }

            // Move list to top
            this.scroll.content.localPosition = Vector3.zero;
            this.scroll.StopMovement();
        }

        /// <summary>
        /// Removes the rules-changed and part-selected listeners before the base close.
        /// </summary>
        protected override void Close()
        {
            Rules.DeregisterRulesChangedListener(this.UpdateList);
            Achievements.PartSelected -= this.OnPartSelected;

            base.Close();
        }

        private void OnClick(Transform buttonTransform, Achievements.ProfilePart part)
        {
        }
    }
}
