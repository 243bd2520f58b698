/*
 * Victory dialog built from two stacked pages. The first shows stars and trolls lost, or a league
 * banner; the second holds either the exp reward panel or the league result panel. The static
 * Context must supply stars, trolls lost and the backdrop texture before Open runs. Update moves
 * scrollAmount toward targetScrollAmount and maps it through scrollTween onto a vertical offset of
 * up to 1080. GotoNextStage sets the target to 1, and the second page's counters only advance once
 * scrollAmount reaches exactly 1. clickTimer debounces the buttons. Close may first wait for a
 * pending level-up panel.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using Brimedor.Village.UI;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor
{
    public class LevelVictoryPanel : StateDialogSingleton<LevelVictoryPanel>
    {
        public class VictoryContext
        {
            public int Stars { get; set; }

            public int TrollsLost { get; set; }

            /// <summary>
            /// Supplies the backdrop that Open assigns to the dialog background.
            /// </summary>
            public RenderTexture texture { get; set; }

            public override string ToString()
            {
                return string.Concat("Stars: ", Stars, ", TrollsLost: ", TrollsLost);
            }
        }

        [SerializeField]
        private StateDesc offState;
        [SerializeField]
        private Canvas canvas;
        [SerializeField]
        private RectTransform scrollObject;
        [SerializeField]
        private AnimationCurve scrollTween;
        [SerializeField]
        private ContentPanel trollsLostContent;
        [SerializeField]
        private IntLabel trollsLostCounter;
        [SerializeField]
        private ExpRewardPanel expRewardPanel;
        [SerializeField]
        private LeagueResultPanel leagueResultPanel;
        [SerializeField]
        private GameObject starDisplay;
        [SerializeField]
        private GameObject leagueDisplay;
        [SerializeField]
        private ButtonContent finishButton;

        [SerializeField]
        private float speed;

        [SerializeField]
        private VictoryStars stars;

        /// <summary>
        /// 0 shows the first page and 1 the second. MoveTowards lands exactly on the target, so
        /// comparing with == 1 works.
        /// </summary>
        private float scrollAmount;
        private float targetScrollAmount;

        /// <summary>
        /// Open reads Context.texture without checking, so Context must be set before the dialog
        /// opens.
        /// </summary>
        public static VictoryContext Context { get; set; }

        [SerializeField]
        private int debugTrollsLost;

        [SerializeField]
        private Camera cam;

        /// <summary>
        /// Open sets this from the stage's level type before anything else branches on it.
        /// </summary>
        private bool IsLeague;
        /// <summary>
        /// Counts down in Update, and buttons ignore presses while it is above 0. Open sets it to
        /// 1, blocking input for about a second. OnLevelEnd sets 99, so later presses are ignored.
        /// </summary>
        private float clickTimer;

        [UsedImplicitly]
        public override IEnumerator Start()
        {
            Content.SetActive(false);
            while (!Rules.IsLoaded)
            {
                yield return null;
            }
        }

        private void OnStageRewardUpdated()
        {
            // Reward updates only touch the counters once the second page is fully in view.
            if (scrollAmount == 1)
            {
                if (!IsLeague)
                    expRewardPanel.UpdateCounters();
                else
                    leagueResultPanel.UpdateCounters();
            }
        }

        protected override void Initialize()
        {
            base.Initialize();

            DeactivateContent();

            if (!IsLeague)
                expRewardPanel.Initialize();
            else
            {
                leagueResultPanel.Initialize();
            }
                

            // The scroll object is two page heights tall. This height must match the one used in
            // Update.
            var height = 1080f;
            scrollObject.sizeDelta = new Vector2(scrollObject.sizeDelta.x, height * 2);

            scrollAmount = 0;
            targetScrollAmount = 0;

            scrollObject.anchoredPosition = new Vector2(0, 0);

            clickTimer = 1;

            finishButton.Interactable = true;
            finishButton.SetListener(OnLevelEnd);
        }

        private void DeactivateContent()
        {
            finishButton.SetActive(false);
            trollsLostContent.SetActive(false);
            stars.Deactivate();
            expRewardPanel.DeactivateCounters();
        }

        /// <summary>
        /// Hides a counter and sets both of its values to zero with jumping turned off.
        /// </summary>
        private void DeactivateCounter(LabelCounter counter)
        {
            counter.SetActive(false);
            counter.TargetValue = 0;
            counter.CurrentValue = 0;
            counter.Jump = false;
        }

        private void OnLevelEnd()
        {
            if (clickTimer > 0)
                return;
            clickTimer = 99;

            Singleton<Sound>.Instance.PlayClick();


            // Chest screens only follow Campaign or SpecialQuest loot when chests are waiting.
            // Fixed chests use StaticRewardPanel and others use ChestSelectPanel, and both receive
            // the backdrop and Close as the continuation. Every other case returns to the origin
            // scene and then calls Close.
            if (!Chests.Empty && ( (Chests.CurrentSource == TrollsModel.Rules.LootSourceType.Campaign) || (Chests.CurrentSource == TrollsModel.Rules.LootSourceType.SpecialQuest)))
            {
                if(Chests.FixedChests.Count>0)
                    StaticRewardPanel.CheckForDisplay(this, dialogPanel.Background.mainTexture, true, Close);
                else
                    ChestSelectPanel.CheckForDisplay(this, dialogPanel.Background.mainTexture, true, Close);
            }
            else
                StartCoroutine(Stage.Instance.ReturnToOriginScene(Close));
        }

        protected override void Open()
        {
            var texture = Context.texture;

            dialogPanel.Background.texture = texture;

            // Removing the handler first keeps repeated Open calls from subscribing twice.
            LoginServer.StageRewardUpdated -= OnStageRewardUpdated;
            LoginServer.StageRewardUpdated += OnStageRewardUpdated;

            scrollAmount = 0f;
            targetScrollAmount = 0;
            scrollObject.anchoredPosition = new Vector2(0, 0);

            clickTimer = 1;

            // Decided first, because the panel toggles, the resets and UpdateLayout all branch on
            // it.
            IsLeague = StageStats.Instance.Level.Type == TrollsModel.Rules.LevelType.League;

            expRewardPanel.gameObject.SetActive(!IsLeague);
            leagueResultPanel.gameObject.SetActive(IsLeague);

        

            // The exp panel is reset, while the league panel is initialized again.
            if (!IsLeague)
                expRewardPanel.Reset();
            else
                leagueResultPanel.Initialize();


            UpdateLayout(Context);

            base.Open();
        }

        protected override void Close()
        {
            LoginServer.StageRewardUpdated -= OnStageRewardUpdated;

            // With a level-up still unhandled, closing waits in ShowLevelUp; otherwise the dialog
            // closes right away.
            if (Warchief.UnhandledLevelUp)
            {
                StartCoroutine(ShowLevelUp());
            }
            else
            {
                base.Close();
            }
        }

        private IEnumerator ShowLevelUp()
        {
            Camera cameraRef = Camera.main;
            if (Singleton<GameOverlay>.Instance && Singleton<GameOverlay>.Instance.GameCamera)
            {
                cameraRef = Singleton<GameOverlay>.Instance.GameCamera;
            }

            // Waits frame by frame while a level collect panel exists and is open. After that the
            // dialog closes, and the level-up is then marked as displayed.
            while (Singleton<WarchiefLevelCollectPanel>.HasInstance() && Singleton<WarchiefLevelCollectPanel>.Instance.IsOpen)
            {
                yield return null;
            }

            base.Close();
           
            Warchief.LevelUpDisplayed();
        }

        private void UpdateLayout(VictoryContext context)
        {
            Singleton<Sound>.Instance.PlayFireworks();

            DeactivateContent();

            // League levels hide the star page and always set 3 stars. Other levels show the
            // trolls lost and Context.Stars.
            starDisplay.SetActive(StageStats.Instance.Level.Type != TrollsModel.Rules.LevelType.League);
            leagueDisplay.SetActive(StageStats.Instance.Level.Type == TrollsModel.Rules.LevelType.League);

            if (StageStats.Instance.Level.Type != TrollsModel.Rules.LevelType.League)
            {
                trollsLostCounter.Value = Context.TrollsLost;
                trollsLostContent.SetActive(true);

                stars.Stars = Context.Stars;
            }
            else
            {
                trollsLostContent.SetActive(false);
                stars.Stars = 3;
            }

            if (scrollAmount == 1)
            {
                if (!IsLeague)
                    expRewardPanel.UpdateCounters();
                else
                    leagueResultPanel.UpdateCounters();
            }
        }

        [UsedImplicitly]
        public void Update()
        {
            if (!Content.activeInHierarchy)
            {
                return;
            }

            clickTimer -= Time.deltaTime;

            if (scrollAmount == 1)
            {
                if (!IsLeague)
                    expRewardPanel.UpdateCounters();//new exp system
                else
                    leagueResultPanel.UpdateCounters();
            }

            // Moves at one unit per second, so a full scroll from 0 to 1 takes one second.
            scrollAmount = Mathf.MoveTowards(scrollAmount, targetScrollAmount, Time.deltaTime);

            var height = 1080f;

            // The tween shapes the motion; for example, scrollAmount 0.5 gives an offset of
            // scrollTween.Evaluate(0.5) * 1080.
            scrollObject.anchoredPosition = new Vector2(0, scrollTween.Evaluate(scrollAmount) * height);

            // The finish button appears when the second page is done. For non-league levels it
            // also appears when there is nothing to count, meaning a tutorial or no experience
            // gained.
            if (SecondPanelComplete() || (!IsLeague && (Stage.Instance.LevelRule.Tutorial || Warchief.LastExperienceIncrease <= 0)))
            {
                finishButton.SetActive(true);
            }
        }

        /// <summary>
        /// Complete means the counters have finished and are not paused partway through.
        /// </summary>
        public bool SecondPanelComplete()
        {
            if (!IsLeague)
                return expRewardPanel.IsComplete() && !expRewardPanel.IsPaused();
            else
                return leagueResultPanel.IsComplete() && !leagueResultPanel.IsPaused();
        }

        public void GotoNextStage()
        {
            if (clickTimer > 0)
                return;
            clickTimer = 1f;
            if (!IsLeague)
            {
                // Tutorials and levels with no experience gained skip the second page and offer
                // the finish button instead.
                if (Stage.Instance.LevelRule.Tutorial || Warchief.LastExperienceIncrease <= 0)
                {
                    finishButton.SetActive(true);
                    return;
                }
            }


            // Starts the scroll to the second page; the exp panel gets its start values before
            // counting begins.
            targetScrollAmount = 1f;
            if (!IsLeague)
                expRewardPanel.SetStartValues();
        }

        /// <summary>
        /// Ignored during the debounce or once the finish button is visible. It jumps the counters
        /// to their targets and shows the finish button unless the panel is paused.
        /// </summary>
        public void FastForwardExp()
        {
            if (clickTimer > 0)
                return;
            if (finishButton.IsActive)
                return;
            clickTimer = 1;
            if (!IsLeague)
            {
                expRewardPanel.JumpToTargetValues();
                if(!expRewardPanel.IsPaused())
                    finishButton.SetActive(true);
            }
            else
            {
                leagueResultPanel.JumpToTargetValues();
                if (!leagueResultPanel.IsPaused())
                    finishButton.SetActive(true);
            }


        }
    }
}
