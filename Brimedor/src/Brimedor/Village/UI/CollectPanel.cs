using System.Collections;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;
using UpgradePreview = Brimedor.Preview.UpgradePreview;

namespace Brimedor.Village.UI
{
    public class CollectPanelContext
    {
        public CollectPanelContext(Upgrade upgrade, bool entityUpgrade, System.Action onClosePanel)
        {
            Upgrade = upgrade;
            EntityUpgrade = entityUpgrade;
            OnClosePanel = onClosePanel;
        }
        public Upgrade Upgrade { get; set; }
        public bool EntityUpgrade { get; set; }
        public System.Action OnClosePanel { get; set; }
    }
    public class CollectPanel : StateDialogSingleton<CollectPanel>
    {
        public static CollectPanelContext Context { get; set; }

        public static void SetParentLocation(LocationType location)
        {
            Instance.parentLocation = location;
        }

        [SerializeField] Camera            uiCamera;
        [SerializeField] LocalizedText     upgradeTitle;
        [SerializeField] UpgradePreview    preview;
        [SerializeField] StatsPanel        stats;
        [SerializeField] SkillsPanel       skills;
        [SerializeField] Animator          animator;
        [SerializeField] ButtonContent     button;
        [SerializeField] ButtonContent     greenButton;
        [SerializeField] VisualEffect      visualEffect;

#if UNITY_EDITOR
        [SerializeField] UpgradeId debugUpgradeId    = UpgradeId.GoldMine1;
        [SerializeField] int       debugUpgradeLevel = 2;
#endif

        [Tooltip("The delay after entity is revealed and stats/skills starts to pop up")]
        [SerializeField] float openStatsDelay = 1f;

        [Tooltip("The delay between each stats is opened")]
        [SerializeField] float openStatsDelayBetween = 0.2f;

        [Tooltip("The one-time delay before we start to reveal the green part of stats")]
        [SerializeField] float revealStatsDelay = 1f;

        [Tooltip("The delay between each stats is revealed")]
        [SerializeField] float revealStatsDelayBetween = 0.1f;

        [Tooltip("The one-time delay before we start to open skills")]
        [SerializeField] float openSkillsDelay = 1f;

        [Tooltip("The delay between each skill is opened")]
        [SerializeField] float openSkillsDelayBetween = 0.2f;

        LocationType   parentLocation;
        System.Action onClosePanel;

        public override IEnumerator Start()
        {
            while (WaitForRulesAndProgress.Wait) { yield return null; }

            TurnOff();
        }

        void UpdateLayout(CollectPanelContext context)
        {
            IsEntityUpgrade = context.EntityUpgrade;
            onClosePanel    = context.OnClosePanel;

            var upgrade = context.Upgrade;
            upgradeTitle.Key = upgrade.NameLocalizationKey;

            preview.UpgradeRule = upgrade.Rule;

            var level = upgrade.Level-1;
            preview.Create(level, PlayerEntityService.PrefabLevel(Context.Upgrade.Rule, level));

            stats.UpdateLayout(upgrade.Rule, upgrade.Level, true, true);
            skills.UpdateLayout(upgrade.Rule, upgrade.Level, true);

            button.SetListener(OnFinishAnimation);
        }

        void OnFinishAnimation()
        {
            if (!stats.Finish && !skills.Finish)
            {
                animator.SetTrigger("Finish");
                stats.Finish  = true;
                skills.Finish = true;
                greenButton.SetListener(ClosePanel);
            }
        }

        protected override void Open()
        {
            parentLocation = LocationType.None;

            stats.Hide();
            skills.Hide();

            UpdateLayout(Context);

            if (greenButton != null)
            {
                greenButton.Content.SetActive(false);
            }
            else
            {
                Log.ErrorNullRef("CollectPanel", "button", this);
            }

            SortingLayerSanityCheck(false);

            Open(PlaySkillsAnimation);
        }

        protected override void Close()
        {
            SortingLayerSanityCheck(true);

            base.Close();
            preview.Put();
            skills.Hide();
            VillageController.RefreshVillage();

            if (onClosePanel != null)
            {
                onClosePanel();
            }

            var tutorial = Tutorials.FindCurrentTutorial(LocationType.Collect);
#if UNITY_EDITOR
            if (tutorial != null && !Singleton<DebugSettings>.Instance.SkipTutorials)
#else
            if (tutorial != null)
#endif
            {
                GameProgress.Instance.AddLocationViewed(LocationType.Collect);
                Tutorials.Instance.PlayTutorial(tutorial);
            }
        }

        void SortingLayerSanityCheck(bool expectedState)
        {
            if (UpgradePanel.Instance && UpgradePanel.Instance.IsOpen)
            {
                UpgradePanel.Instance.SetContent(expectedState);
            }

            if (UnlockPanel.Instance && UnlockPanel.Instance.IsOpen)
            {
                UnlockPanel.Instance.SetContent(expectedState);
            }
        }

        public void PlaySkillsAnimation()
        {
            StartCoroutine(PlayAnimation());
        }

        IEnumerator PlayAnimation()
        {
            if (animator != null)
            {
                animator.SetTrigger("Reveal");
            }
            else
            {
                Log.ErrorNullRef("CollectPanel", "animator", this);
            }
            yield return new WaitForSeconds(openStatsDelay);

            visualEffect.Play();
            Music.Instance.PlayUpgradeCollect();
            Sound.Instance.PlayUpgradeCollect();

            if (preview != null)
            {
                var upgrade = Context.Upgrade;
                preview.UpdateData(upgrade.Level, PlayerEntityService.PrefabLevel(upgrade.Rule, upgrade.Level));
                preview.Collect();
            }
            else
            {
                Log.ErrorNullRef("CollectPanel", "preview", this);
            }

            if (stats != null)
            {
                yield return StartCoroutine(stats.PlayOpenAnimation(openStatsDelayBetween, revealStatsDelay,
                                                                    revealStatsDelayBetween));
            }
            else
            {
                Log.ErrorNullRef("CollectPanel", "stats", this);
            }

            if (skills != null)
            {
                var showSkillsSeparator = stats != null && stats.StatCount > 0;
                yield return StartCoroutine(skills.PlayOpenAnimation(showSkillsSeparator, openSkillsDelay,
                                                                     openSkillsDelayBetween));
            }
            else
            {
                Log.ErrorNullRef("CollectPanel", "skills", this);
            }

            if (button != null)
            {
                button.SetListener(OnFinishAnimation);
                greenButton.SetListener(ClosePanel);
                greenButton.Content.SetActive(true);
            }
            else
            {
                Log.ErrorNullRef("CollectPanel", "button", this);
            }
        }

        public bool IsEntityUpgrade { get; set; }

        void ClosePanel()
        {
            Music.Instance.PlayVillageMusic();
            var   type         = Context.Upgrade.Type;
            switch (type)
            {
                case UpgradeType.Unit:
                    const int Troops = 2;
                    UIStack.Stack.PopToRoot(null, Troops);
                    break;
                default:
                    UIStack.Stack.PopToRoot(null, 1);
                    break;
            }

            if (IsEntityUpgrade && EntityUpgradePanel.HasInstance())
            {
                EntityUpgradePanel.Instance.UpgradeCollectFinished(Context.Upgrade);
            }

            if (parentLocation != LocationType.None)
            {
                PlayTutorial(parentLocation);
            }
        }
    }
}
