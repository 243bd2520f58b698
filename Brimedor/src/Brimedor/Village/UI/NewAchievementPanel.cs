/*
 * Lists the player's open achievements in a pooled scroll view and refreshes them while the dialog
 * is open. Open registers UpdateList for rule changes and OnAchievementCollected for collection
 * events, and Close removes both. UpdateList rebuilds every entry, skipping completed or
 * unavailable achievements, and places collectable ones in a separate container from ones still in
 * progress. ScrollTo is a coroutine that eases the content so a chosen entry sits near the middle
 * of the viewport. Collecting can also finish the current tutorial step when that step is the
 * achievement-collect action.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Polyglot;

using TrollsModel;
using TrollsModel.Rules;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class NewAchievementPanel : StateDialogSingleton<NewAchievementPanel>
    {
        [SerializeField] private Transform behindContent;
        [SerializeField] private Transform completedEntryContent;
        [SerializeField] private Transform taskEntryContent;
        [SerializeField] private GameObject entryPrefab;

        [SerializeField] private LocalizedText screenTitle;

        [SerializeField] private ScrollRect scroll;
        [SerializeField] private RectTransform contentPanel;
        [SerializeField] private AnimationCurve scrollTween;
        [SerializeField] private float scrollTime = 0.5f;

        /// <summary>
        /// Entries currently shown; UpdateList returns them all to the pool before rebuilding, so
        /// the list never holds stale objects.
        /// </summary>
        private readonly List<NewAchievementEntry> entries = new List<NewAchievementEntry>();
        /// <summary>
        /// Set to true to end a running ScrollTo early; ScrollTo clears it when it starts.
        /// </summary>
        private bool stopScrolling;

        public bool ReadyToUse { get; set; }

        protected override void Initialize()
        {
            base.Initialize();
            this.screenTitle.Key = "ACHIEVEMENT_TITLE";
        }

        /// <summary>
        /// The collected handler is removed before it is added, so opening twice does not subscribe
        /// it twice. The background comes from the UI stack context of this state and is expected
        /// to be a RenderTexture, otherwise it becomes null.
        /// </summary>
        protected override void Open()
        {
            this.ReadyToUse = false;

            Rules.AddRulesChangedListener(this.UpdateList);
            Achievements.Collected -= this.OnAchievementCollected;
            Achievements.Collected += this.OnAchievementCollected;

            base.Open();

            this.DialogPanel.Background.texture = UIStack.Stack.GetContext(this.Scene.State) as RenderTexture;

            this.UpdateList();
        }

        /// <summary>
        /// Waits one frame before reading positions, then targets content y = clamp(-(entryY +
        /// viewport/2), 0, contentHeight - viewport). E.g. entry at -800, viewport 600 and content
        /// 2000 give -(-800 + 300) = 500, which lies inside [0, 1400]. scrollDone runs on every
        /// exit path, including a null entry.
        /// </summary>
        private IEnumerator ScrollTo(NewAchievementEntry selected, Action scrollDone)
        {
            if (selected == null)
            {
                Log.WarnNullRef("AchievementPanel", "Could not find achievement", this);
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
            // Eases from the start position along scrollTween over scrollTime seconds. It stops
            // early once within 1 unit of the target or when stopScrolling is set.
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
        /// Only refreshes the layouts of existing entries instead of rebuilding, then finishes the
        /// tutorial step if the current one at this location is the collect action.
        /// </summary>
        private void OnAchievementCollected(AchievementLevelRule achievementLevelRule)
        {
            this.UpdateEntries();

            if (Tutorials.IsCurrentTutorialActionId(this.Location, TrollsModel.TutorialRules.ActionId.CollectAchievement))
            {
                this.FinishCurrentTutorial();
            }
        }

        private void UpdateEntries()
        {
            for (int i = 0; i < this.entries.Count; i++)
            {
                NewAchievementEntry achievementEntry = this.entries[i];

                achievementEntry.UpdateLayout();
            }
        }

        /// <summary>
        /// Does nothing until the Achievements singleton exists. Progress is updated before listing
        /// so the completed, available and collectable flags are current. The shared list is sorted
        /// in place before entries are created.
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
                NewAchievementEntry achievementEntry = this.entries[i];

                PoolService.Put(this.entryPrefab, achievementEntry.GameObject);
            }

            this.entries.Clear();

            List<Achievements.Achievement> achievements = Achievements.CurrentAchievements;

            // Sort local
            achievements.Sort(Achievements.SortAchievementStatus);

            for (int i = 0; i < achievements.Count; i++)
            {
                Achievements.Achievement status = achievements[i];

                if (status.Completed)
                {
                    continue;
                }

                if (!status.IsAvailable)
                {
                    continue;
                }

                // Create local
                GameObject obj = PoolService.Get(this.entryPrefab, this.completedEntryContent);
                obj.SetActive(true);

                var achievementEntry = obj.GetComponent<NewAchievementEntry>();
                achievementEntry.Achievement = status;

                this.entries.Add(achievementEntry);

                achievementEntry.UpdateLayout();

                // Entries are first taken from the pool under the completed container and then
                // reparented with worldPositionStays false, so they keep their layout-relative
                // position in the container they land in.
                obj.transform.SetParent(status.Collectable ? this.completedEntryContent : this.taskEntryContent, false);
            }

            // Move list to top
            this.scroll.content.localPosition = Vector3.zero;
            this.scroll.StopMovement();
        }

        /// <summary>
        /// Unregisters both listeners before the base close, so a closed panel stops rebuilding on
        /// rule changes or collections.
        /// </summary>
        protected override void Close()
        {
            Rules.DeregisterRulesChangedListener(this.UpdateList);
            Achievements.Collected -= this.OnAchievementCollected;

            base.Close();
        }

        /// <summary>
        /// Collects the achievement, destroys that entry's object and drops it from the list, then
        /// refreshes the remaining layouts.
        /// </summary>
        private void OnClick(NewAchievementEntry achievementEntry, Achievements.Achievement achievement)
        {
            Achievements.Instance.Collect(achievement, null);

            Destroy(achievementEntry.gameObject);
            this.entries.Remove(achievementEntry);

            this.UpdateEntries();
        }

        /// <summary>
        /// The tutorial check here uses the village location, not this panel's Location, before the
        /// harvest effect plays between the button and the content behind the list.
        /// </summary>
        private void Harvest(Transform buttonTransform, CurrencyValue value)
        {
            if (Tutorials.IsCurrentTutorialActionId(LocationType.Village, TrollsModel.TutorialRules.ActionId.CollectAchievement))
            {
                Tutorials.FinishCurrentTutorial();
            }

            HarvestingEffectManager.Instance.Harvest(this.behindContent, buttonTransform, value);
        }
    }
}
