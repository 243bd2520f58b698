/*
 * Shows the rewards queued in Chests.FixedChests as a dialog over a blurred background.
 * CheckForDisplay loads the panel only when that list is non-empty, and Open reads the background,
 * stage flag and close callback back from the UI stack context. Open then spawns the rewards: one
 * coroutine places rising effects and another places reward icons and triggers harvest effects for
 * currencies. Shard rewards are either shown at once or held for later. After the last icon, the
 * second coroutine calls Chests.CloseCurrent and enables the finish button. That button runs
 * ClosePanel, which may show a new-unit panel, reopens the dialog while chests remain, and
 * otherwise leaves and calls the close callback.
 */
using Brimedor.Village;
using System;
using System.Collections;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor
{
    public class StaticRewardPanel : StateDialogSingleton<SingleChestOpen>
    {
        [Header("StaticRewardPanel")]
        public int Debug_NrOfSpawnedRewards; //DEBUG FIELD

        public Polyglot.LocalizedText TitleText;
        public GameObject RewardImpactPrefab;
        public GameObject RewardRaisingPrefab;
        /// <summary>
        /// Seconds before the first rising effect is spawned.
        /// </summary>
        public float SpawnerDelay;
        /// <summary>
        /// Seconds before the first reward icon is spawned; this runs alongside SpawnerDelay, not
        /// after it.
        /// </summary>
        public float ImpactDelay = 1.2f;
        /// <summary>
        /// Indexed with the same indices as RewardHolders, so it must hold at least as many
        /// entries.
        /// </summary>
        public Transform[] RewardSpawners;
        public Transform[] RewardHolders;
        /// <summary>
        /// Shown only when there are more than three chests.
        /// </summary>
        public GameObject SecondRow;

        public Button FinishedButton;
        public FirstShardPanel firstShardPanel;
        public NewUnitPanel newUnitPanel;

        /// <summary>
        /// Icons placed by SpawnRewards; RemoveRewards destroys these, but not the rising effects.
        /// </summary>
        private List<GameObject> spawnedRewards;
        private bool fromStage;
        private Action OnClosePanel;
        /// <summary>
        /// Set when a shard reward arrives while firstShardPanel is inactive; if several do, only
        /// the last upgrade id is kept for ClosePanel.
        /// </summary>
        private bool hadShard;
        private string shardUpgradeID;

        /// <summary>
        /// Open fetches this from the UI stack with an "as" cast, so the context stored for the
        /// scene state must be of this type.
        /// </summary>
        public class StaticRewardPanelContext
        {
            public Texture texture;
            public bool FromStage;
            public Action OnClose;

            public StaticRewardPanelContext(Texture tex, bool fromStage, Action onClose)
            {
                this.texture = tex;
                this.FromStage = fromStage;
                this.OnClose = onClose;
            }
        }

        /// <summary>
        /// Returns false and loads nothing when no fixed chests are queued; otherwise asks
        /// SceneService to load the panel and returns true.
        /// </summary>
        public static bool CheckForDisplay(MonoBehaviour from, Texture background, bool FromStage, Action onClose)
        {
            if (Chests.FixedChests.Count <= 0)
            {
                return false;
            }
            SceneService.LoadStaticRewards(background, FromStage, null, null, onClose);
            return true;
        }

        public static bool CheckForDisplay(MonoBehaviour from, Camera camera, bool FromStage, Action onClose)
        {
            RenderTexture bg;

            // The capture is a quarter of the camera size in each direction, e.g. 1920x1080 gives
            // 480x270, and it happens even if no chests turn out to be queued.
            if (camera != null)
            {
                bg = DownscaleAndBlur.Instance.CaptureAndBlur(camera, camera.pixelWidth / 4, camera.pixelHeight / 4);
            }
            else
            {
                // With no camera, the last background texture from SceneService is reused.
                bg = SceneService.LastBackgroundTexture;
            }
            return CheckForDisplay(from, bg, FromStage, onClose);
        }

        protected override void Initialize()
        {
            base.Initialize();

            spawnedRewards = new List<GameObject>();
        }

        protected override void Open()
        {
            base.Open();

            // Clears icons left over when ClosePanel reopens the panel for the next batch of
            // chests.
            if (spawnedRewards.Count > 0)
            {
                RemoveRewards();
            }

            // Shard state is reset on every opening, so a held shard belongs only to the current
            // batch.
            hadShard = false;
            shardUpgradeID = string.Empty;
            firstShardPanel.CheckInitial();

            // Stays disabled until SpawnRewards finishes, so the panel cannot be closed while
            // rewards are still arriving.
            FinishedButton.interactable = false;

            StaticRewardPanelContext context = UIStack.Stack.GetContext(Scene.State) as StaticRewardPanelContext;
            dialogPanel.Background.texture = context.texture;
            fromStage = context.FromStage;
            OnClosePanel = context.OnClose;
            // Reads the first queued chest, so this relies on CheckForDisplay having seen at least
            // one.
            SetContentTextBasedOnRewardSource();

            Debug_TestSpawn();
        }

        public void ClickClose()
        {
            // Disabling the button first stops a second click from starting another ClosePanel
            // during the wait.
            FinishedButton.interactable = false;
            StartCoroutine(ClosePanel());
        }

        IEnumerator ClosePanel()
        {
            yield return new WaitForSeconds(0.2f);
            RemoveRewards();

            if (hadShard)
            {
                // The upgrade is looked up from the shard id held by SpawnRewards.
                Upgrade upgrade = Singleton<Upgrades>.Instance.Upgrade(Rules.Upgrades[shardUpgradeID]);
                if (upgrade.Unlockable)
                {
                    var tex = DownscaleAndBlur.Instance.CaptureAndBlur(dialogPanel.camera, dialogPanel.camera.pixelWidth / 4, dialogPanel.camera.pixelHeight / 4);
                    // ClickClose is passed as the new-unit panel's callback, so dismissing that
                    // panel runs ClosePanel again; yield break ends this pass without reopening or
                    // leaving.
                    newUnitPanel.Show(tex, ShardSpriteRegistry.FindByName(shardUpgradeID).Sprite, Rules.Upgrades[shardUpgradeID], ClickClose);
                    FinishedButton.interactable = true;
                    yield break;
                }
            }
            
            // More chests remain, so the dialog closes and reopens after 0.2 seconds, and Open
            // spawns the next batch.
            if (Chests.FixedChests.Count > 0)
            {
                Close();
                yield return new WaitForSeconds(0.2f);
                Open();
            }
            else
            {
                // From a stage, the panel returns to the origin scene and closes through Close;
                // otherwise it pops itself off the UI stack.
                if (fromStage)
                {
                    StartCoroutine(Stage.Instance.ReturnToOriginScene(Close));
                }
                else
                {
                    PopSelf();
                }
                
                // The callback runs right after the return coroutine is started, not after it
                // completes.
                if (OnClosePanel != null)
                {
                    OnClosePanel();
                }
            }
        }

        [ExposeInEditorAttribute(allowInEditor = false, allowWhilePlaying = true, buttonNameOverride = "Test spawning!")]
        public void Debug_TestSpawn()
        {
            // With too many chests, nothing is spawned and the finish button stays disabled.
            if (Chests.FixedChests.Count > RewardHolders.Length)
            {
                UnityEngine.Debug.LogError("There are more rewards than reward spawnPositions. Canceling method!");
                return;
            }

            // E.g. four holders and two chests: holders and spawners 0 and 1 are enabled, and 2
            // and 3 are disabled.
            for (int spawnerIndex = 0; spawnerIndex < RewardHolders.Length; spawnerIndex++)
            {
                RewardHolders[spawnerIndex].gameObject.SetActive(spawnerIndex < Chests.FixedChests.Count);
                RewardSpawners[spawnerIndex].gameObject.SetActive(spawnerIndex < Chests.FixedChests.Count);
            }

            // Both coroutines start together, and each one waits for its own delay.
            StartCoroutine(SpawnRaisingFX(SpawnerDelay));
            StartCoroutine(SpawnRewards(ImpactDelay));
        }

        public IEnumerator SpawnRaisingFX(float preDelay)
        {
            yield return new WaitForSeconds(preDelay);
            // Spawns one rising effect per chest, 0.1 seconds apart, and stops at the chest count.
            for (int i = 0; i < RewardSpawners.Length; i++)
            {
                if (i >= Chests.FixedChests.Count)
                {
                    yield break;
                }
                float pauseBeforeSpawning = 0.1f;
                yield return new WaitForSeconds(pauseBeforeSpawning);
                var go = Instantiate(RewardRaisingPrefab, RewardSpawners[i]);
                var reward = go.GetComponent<ChestRewardUFO>();
                reward.SetValuesSpeed(70, 4);
            }
        }

        public IEnumerator SpawnRewards(float preDelay)
        {
            // E.g. with five chests and ImpactDelay 1.2, icons appear from 1.3 to 1.7 seconds, and
            // the button is enabled at about 2.4 seconds.
            SecondRow.SetActive(Chests.FixedChests.Count > 3);
            yield return new WaitForSeconds(preDelay);
            for (int i = 0; i < RewardHolders.Length; i++)
            {
                if (i >= Chests.FixedChests.Count)
                {
                    break;
                }
                Chest thisChest = Chests.FixedChests[i];
                float pauseBeforeSpawning = 0.1f;
                yield return new WaitForSeconds(pauseBeforeSpawning);
                var go = Instantiate(RewardImpactPrefab, RewardHolders[i]);
                var reward = go.GetComponent<RewardIconDisplay>();
                SetSpriteAndColor(reward, thisChest);
                spawnedRewards.Add(go);
                Sound.Instance.Play("Impact/Wood/Explosion");

                // If the first-shard panel is active, it is shown immediately; otherwise the shard
                // is remembered for the unlock check in ClosePanel.
                if (thisChest.Content == LootContentType.Shards)
                {
                    if (firstShardPanel.gameObject.activeSelf)
                    {
                        var tex = DownscaleAndBlur.Instance.CaptureAndBlur(dialogPanel.camera, dialogPanel.camera.pixelWidth / 4, dialogPanel.camera.pixelHeight / 4);
                        firstShardPanel.Show(tex, thisChest.UpgradeId.ToString());
                    }
                    else
                    {
                        hadShard = true;
                        shardUpgradeID = thisChest.UpgradeId.ToString();
                    }
                }
                else if (thisChest.Content == LootContentType.Gold)
                {
                    // Gold, supply and gems play a harvest effect from the icon for the chest
                    // amount; experience rewards get none.
                    HarvestingEffectManager.Instance.Harvest(null, reward.transform, new CurrencyValue(Currency.Gold, thisChest.Amount));
                }
                else if (thisChest.Content == LootContentType.Supply)
                {
                    HarvestingEffectManager.Instance.Harvest(null, reward.transform, new CurrencyValue(Currency.Supply, thisChest.Amount));
                }
                else if (thisChest.Content == LootContentType.Gems)
                {
                    HarvestingEffectManager.Instance.Harvest(null, reward.transform, new CurrencyValue(Currency.Gems, thisChest.Amount));
                }
            }
            yield return new WaitForSeconds(0.7f);
            // CloseCurrent runs only after every icon is placed and the final 0.7 second pause.
            Chests.CloseCurrent();
            FinishedButton.interactable = true;
        }

        [ExposeInEditorAttribute(allowInEditor = false, allowWhilePlaying = true)]
        public void RemoveRewards()
        {
            for (int i = 0; i < spawnedRewards.Count; i++)
            {
                Destroy(spawnedRewards[i]);
            }
            spawnedRewards.Clear();
        }

        /// <summary>
        /// Maps a chest's content to the icon sprite, tint and amount label shown by the icon
        /// display.
        /// </summary>
        void SetSpriteAndColor(RewardIconDisplay iconDisplay, Chest chest)
        {
            // None content keeps a blank sprite and a fully transparent colour.
            Sprite iconSprite = new Sprite();
            Color iconColor = new Color(0, 0, 0, 0);
            string displayAmount = string.Empty;

            switch (chest.Content)
            {
                case LootContentType.None:
                    break;
                case LootContentType.Experience:
                    // Tries a sprite named after the consumable item id and falls back to the
                    // generic experience sprite; the label is the bare amount, e.g. 50 gives "50".
                    NamedSprite expNamedSprite = RewardSpriteRegistry.FindByName("Experience" + chest.ConsumableItemId) ?? RewardSpriteRegistry.Experience;
                    iconSprite = expNamedSprite.Sprite;
                    iconColor = expNamedSprite.Color;
                    displayAmount = chest.Amount.ToString();
                    break;
                case LootContentType.Gems:
                    NamedSprite gemNamedSprite = RewardSpriteRegistry.Gems;
                    iconSprite = gemNamedSprite.Sprite;
                    iconColor = gemNamedSprite.Color;
                    // E.g. 25 gems give the label "x25".
                    displayAmount = "x" + chest.Amount;
                    break;
                case LootContentType.Gold:
                    NamedSprite goldNamedSprite = RewardSpriteRegistry.Gold;
                    iconSprite = goldNamedSprite.Sprite;
                    iconColor = goldNamedSprite.Color;
                    displayAmount = "x" + chest.Amount;
                    break;
                case LootContentType.Supply:
                    NamedSprite supplyNamedSprite = RewardSpriteRegistry.Supply;
                    iconSprite = supplyNamedSprite.Sprite;
                    iconColor = supplyNamedSprite.Color;
                    displayAmount = "x" + chest.Amount;
                    break;
                case LootContentType.Shards:
                    NamedSprite Upgrade = ShardSpriteRegistry.FindByName(chest.UpgradeId.ToString());
                    iconSprite = Upgrade.Sprite;
                    iconColor = Upgrade.Color;
                    displayAmount = "x" + chest.Amount;
                    break;
                case LootContentType.WarchiefExperience:
                    NamedSprite xpNamedSprite = RewardSpriteRegistry.WarchiefXP;
                    iconSprite = xpNamedSprite.Sprite;
                    iconColor = xpNamedSprite.Color;
                    // E.g. 50 gives "50XP".
                    displayAmount = chest.Amount + "XP";
                    break;
                default:
                    // An unknown content type logs and throws, which ends SpawnRewards before
                    // CloseCurrent runs and leaves the button disabled.
                    Log.Error("StaticReward", "No condition for chest content '" + chest.Content + "'");
                    throw new ArgumentOutOfRangeException();
            }
            iconDisplay.SetValues(iconSprite, displayAmount, false, true, iconColor);
        }

        public void SetContentTextBasedOnRewardSource()
        {
            // Only the first chest's source picks the title; sources not listed use the generic
            // chest title.
            switch (Chests.FixedChests[0].Source)
            {
                case LootSourceType.DailyLeague:
                    TitleText.Key = "LEAGUE_DAILYREWARD_TITLE";
                    break;
                case LootSourceType.League:
                    TitleText.Key = "LEAGUE_SEASONREWARD_TITLE";
                    break;
                case LootSourceType.TimedContent:
                    TitleText.Key = "EVENT_REWARD_TITLE";
                    break;
                default:
                    TitleText.Key = "CHEST_SELECT";
                    break;
            }
        }

    }
}
