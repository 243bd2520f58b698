/*
 * Shows a set of loot chests for the player to pick from, and opens each clicked chest in a
 * coroutine. Open reads its settings from the UI stack, listens to Chests.ChestsChanged and
 * UIStack.StackChanged, and spawns one chest prefab into each child slot of chestLocationParent.
 * The local remainingChests and coroutinesRunning counters decide which buttons are available:
 * Continue, gems and ad appear only once no opens remain and no opening animation is running.
 * ClickClose unsubscribes and runs ClosePanel. ClosePanel closes the current set, then either
 * reopens the panel for the next queued set or leaves.
 */
using Brimedor;
using Brimedor.Debug;
using Brimedor.StateMachine;
using Brimedor.Village;
using Brimedor.Village.Shop;
using Polyglot;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton dialog that mirrors the static Chests model. Chest state, counts and loot live in
/// Chests, and the panel only rebuilds visuals from it and forwards clicks.
/// </summary>
public class ChestSelectPanel : StateDialogSingleton<ChestSelectPanel>
{
    /// <summary>
    /// Settings that Open reads back from the UI stack. The texture becomes the dialog background,
    /// FromStage picks the exit path in ClosePanel, and OnClose runs after the last queued chest
    /// set is closed.
    /// </summary>
    public class ChestSelectContext
    {
        public Texture texture;
        public bool FromStage;
        public Action OnClose;

        public ChestSelectContext(Texture tex, bool fromStage, Action onClose)
        {
            texture = tex;
            FromStage = fromStage;
            OnClose = onClose;
        }
    }

    public Button ButtonContinue;
    public Button ButtonWatchAdForChest;
    public Button ButtonGemsForChests;
    public RectTransform chestLocationParent;
    public GameObject chestUpgradePrefab;
    public GameObject lootLaunchPrefab;
    public GameObject lostRewardPrefab;
    public GameObject remainingPanel;
    public Text remainingChestDisplay;
    public GameObject rareChestRemain;
    public CanvasGroup ringBG;
    public NewUnitPanel newUnitPanel;
    public FirstShardPanel firstShardPanel;

    /// <summary>
    /// Slot transforms are cached on first access from the direct children of chestLocationParent,
    /// in sibling order. Slot i holds chest i. Spawned chests sit one level deeper, so they never
    /// change this cache.
    /// </summary>
    private RectTransform[] m_chestLocations;
    private RectTransform[] chestLocations
    {
        get
        {
            if (m_chestLocations == null)
            {
                m_chestLocations = new RectTransform[chestLocationParent.childCount];
                for (int i = 0; i < chestLocationParent.childCount; ++i)
                    m_chestLocations[i] = chestLocationParent.GetChild(i) as RectTransform;
            }
            return m_chestLocations;
        }
    }

    /// <summary>
    /// Indices of chests already opened, whether they were opened before spawning or by
    /// OpeningChest. DisableChestOnClose reads it to leave those chests visible.
    /// </summary>
    private List<int> openedNumbers;
    /// <summary>
    /// Spawned chest transform per chest index. OpeningChest replaces an entry when a rarity
    /// upgrade swaps in a new prefab.
    /// </summary>
    private Transform[] chests;
    private List<Transform> rewards;
    /// <summary>
    /// Local opens left. ClickChest lowers it at once, before the model confirms, so fast repeated
    /// clicks cannot start more openings than allowed. OnChestsChanged resets it to the model
    /// value.
    /// </summary>
    private int remainingChests;
    /// <summary>
    /// Number of OpeningChest coroutines in flight. While it is above zero, Continue stays hidden,
    /// gem and ad stay disabled, and ClickClose does nothing.
    /// </summary>
    private int coroutinesRunning;
    private Action onPanelClose;
    private bool fromStage;
    /// <summary>
    /// Callback taken from the context and invoked when the final chest set is dismissed rather
    /// than reopened.
    /// </summary>
    private Action OnClosePanel;
    /// <summary>
    /// Keeps the gold storage guide to at most one showing per Open.
    /// </summary>
    private bool hasShowedGoldWarning;

    /// <summary>
    /// Returns false and loads nothing when the loot queue is empty. Otherwise it loads the chest
    /// scene over the given texture.
    /// </summary>
    public static bool CheckForDisplay(MonoBehaviour from, Texture background, bool FromStage, Action onClose = null)
    {
        if (Chests.LootQueueCount <= 0)
            return false;
        Brimedor.SceneService.LoadChestSelect(background, FromStage, onScreenClose: onClose);
        return true;
    }

    public static bool CheckForDisplay(MonoBehaviour from, Camera camera, bool FromStage, Action onClose = null)
    {
        if (Chests.LootQueueCount <= 0)
            return false;
        // The background is captured at a quarter of the camera's resolution using integer
        // division, so a 1920x1080 camera gives a 480x270 blurred texture.
        RenderTexture renderTexture = DownscaleAndBlur.Instance.CaptureAndBlur(camera, camera.pixelWidth / 4, camera.pixelHeight / 4, "UI");
        Brimedor.SceneService.LoadChestSelect(renderTexture, FromStage, onScreenClose: onClose);
        return true;
    }

    public static bool ChestsAvailableOrRemaining()
    {
        // True unless both counts are zero. For example, 0 available with 2 remaining still
        // returns true.
        return !(Chests.ChestsAvailable == 0 && Chests.ChestsRemaining == 0);
    }

    public static int GetAvailableChests()
    {
        return Chests.ChestsAvailable;
    }

    public static int GetRemainingChests()
    {
        return Chests.ChestsRemaining;
    }

    /// <summary>
    /// Also called from ClosePanel to show the next queued set, so every per-set field is reset
    /// here. The count must be synced before SpawnChests and SetButtonsActive use it.
    /// </summary>
    protected override void Open()
    {
        base.Open();

        // Clears any leftover count from the previous set, because Open reruns after base.Close
        // between queued sets.
        coroutinesRunning = 0;
        // The ring starts hidden, and Update fades it in once no chests remain.
        ringBG.alpha = 0.0f;

        // options that are set when opening
        InputBlocker.Instance.ClearAllBlockers(false);

        // load context from stack (only accessible from within here!)
        ChestSelectContext context = UIStack.Stack.GetContext(Scene.State) as ChestSelectContext;

        // set up local values and connections
        dialogPanel.Background.texture = context.texture;
        this.fromStage = context.FromStage;
        OnClosePanel = context.OnClose;

        // state reset
        firstShardPanel.CheckInitial();
        OnChestsChanged();
        // ClickClose removes this handler before ClosePanel can call Open again, so reopening
        // never leaves two subscriptions.
        Chests.ChestsChanged += OnChestsChanged;
        ButtonContinue.interactable = true;

        SetupChestPrefab();
        SpawnChests();
        SetButtonsActive();
        DebugButtonPanel.ChestSelect = true;
        hasShowedGoldWarning = false;

        // Paired with the removal in ClickClose, for the same reason as the ChestsChanged
        // subscription.
        UIStack.Stack.StackChanged += OnStackChanged;
    }

    /// <summary>
    /// Replaces the local count with the model value, which drops any decrement that ClickChest
    /// made ahead of the model, and then refreshes the buttons.
    /// </summary>
    void OnChestsChanged()
    {
        this.remainingChests = Chests.ChestsRemaining;
        this.remainingChestDisplay.text = Chests.ChestsRemaining.ToString();
        SetButtonsActive();
    }

    [ExposeInEditor]
    void SetButtonsActive()
    {
        // refresh rare chest graphics
        this.rareChestRemain.SetActive(false);
        // The rare chest marker shows if any unopened chest has a rarity above the base rarity.
        // The loop stops at the first one found.
        for (int i = 0; i < Chests.ChestCount; ++i)
        {
            if (!Chests.Get(i).Opened && Chests.Get(i).Rarity > Chests.BaseRarity)
            {
                this.rareChestRemain.SetActive(true);
                break;
            }
        }

        // While a first-shard or new-unit popup is showing, gems and ad are disabled and Continue
        // is hidden, but the remaining-count panel still reflects the count. Each popup gets
        // SetButtonsActive as its close callback, which re-runs this method.
        if ((firstShardPanel.gameObject.activeSelf && firstShardPanel.IsBeingShown())
            || (newUnitPanel && newUnitPanel.IsBeingShown()))
        {
            ButtonGemsForChests.interactable = false;
            ButtonWatchAdForChest.interactable = false;
            ButtonContinue.gameObject.SetActive(false);
            this.remainingPanel.SetActive(remainingChests > 0);
            return;
        }

        ServerTimer timer = ServerTimers.Get("RewardedAd");
        // Gem and ad offers are one use per chest set: using either one blocks both.
        bool blockVideoAndGem = Chests.HasSeenAd || Chests.HasBoughtChests;
        // Gems are offered only after every open is used and every animation has finished. For
        // example, with remainingChests 0 and coroutinesRunning 1, the button stays disabled until
        // the last coroutine calls SetButtonsActive.
        ButtonGemsForChests.interactable = !blockVideoAndGem && this.remainingChests == 0
            && coroutinesRunning == 0;
        // The ad button also needs a video ready and at least one ticket on the "RewardedAd"
        // server timer.
        ButtonWatchAdForChest.interactable = AdService.Instance.IsVideoAdAvailable()
            && !blockVideoAndGem && this.remainingChests == 0 && coroutinesRunning == 0
            && timer.Tickets > 0;
        ButtonContinue.gameObject.SetActive(this.remainingChests <= 0 && coroutinesRunning == 0);
        this.remainingPanel.SetActive(remainingChests > 0);
    }

    /// <summary>
    /// Destroys everything under every slot, including chests, reward icons, glitter and loot
    /// launches, walking children from last to first. The lostRewardPrefab template is kept
    /// inactive so that only its clones appear.
    /// </summary>
    public void ResetPanel()
    {
        this.lostRewardPrefab.SetActive(false);
        foreach (RectTransform chestLocation in this.chestLocations)
        {
            for (int k = chestLocation.childCount - 1; k >= 0; k--)
            {
                Destroy(chestLocation.GetChild(k).gameObject);
            }
        }

        this.chests = new Transform[0];
        this.rewards = new List<Transform>();
        this.openedNumbers = new List<int>();
    }

    [ExposeInEditor]
    void SpawnChests()
    {
        ResetPanel();

        this.openedNumbers = new List<int>();
        this.lostRewardPrefab.SetActive(false);
        this.chests = new Transform[Chests.ChestCount];
        this.rewards = new List<Transform>();


        // One default prefab, from Chests.GraphicId, serves every unopened chest.
        GameObject defaultChestAsset = SetupChestPrefab();

        for (int i = 0; i < Chests.ChestCount; ++i)
        {
            GameObject chestAsset;
            Chest chest = Chests.Get(i);
            // A null chest is logged and skipped, which leaves chests[i] null. DisableChestOnClose
            // later logs that slot.
            if (chest == null)
            {
                Log.ErrorNullRef("UI", "Chests.Get(" + i + ")", this);
                continue;
            }
            if (chest.Opened)
                chestAsset = SetupChestPrefab(Chests.LootRuleName, chest.Rarity);
            else
                chestAsset = defaultChestAsset;
            // Chests beyond the number of slots are logged and not shown.
            if (i >= chestLocations.Length)
            {
                Log.Error("UI", "Index out of range: chestIndex==" + i + " chestLocations.Length==" + chestLocations.Length, this);
                continue;
            }
            RectTransform chestLocation = chestLocations[i];
            GameObject chest1 = Instantiate<GameObject>(chestAsset, chestLocation);
            chest1.transform.localPosition = Vector3.zero;
            // The index is stored as the object name because ClickChest parses it back with
            // int.Parse. Renaming the object would break opening.
            chest1.name = i.ToString();
            chest1.SetActive(true);
            chest1.GetComponent<Animator>().SetBool("Visible", true);
            if (i >= chests.Length)
            {
                Log.Error("UI", "Index out of range: chestIndex==" + i + " chests.Length==" + chests.Length, this);
                continue;
            }
            this.chests[i] = chest1.transform;
            chest1.GetComponent<Button>().interactable = !chest.Opened;
            if (chest.Opened)
            {
                this.openedNumbers.Add(i);
                GameObject lostReward = Instantiate(this.lostRewardPrefab, chestLocation);
                lostReward.SetActive(true);
                RewardIconDisplay iconDisplay = lostReward.GetComponent<RewardIconDisplay>();
                if (chest.Content == LootContentType.Gold)
                {
                    // A gold chest opened earlier is shown as denied if storage is full now. For
                    // example, max 1000 and current 1000 give canGain 0, so the icon is denied.
                    int canGain = Currencies.Max(Currency.Gold) - Currencies.Get(Currency.Gold);
                    SetSpriteAndColor(iconDisplay, chest, canGain == 0);
                } else
                    SetSpriteAndColor(iconDisplay, chest, false);

                lostReward.transform.localPosition = Vector3.zero;
                this.rewards.Add(lostReward.transform);
                chest1.GetComponent<AnimationEventPasson>().ChangeSprite(6);
            } else
                chest1.GetComponent<Button>().onClick.AddListener(() => this.ClickChest(chest1.GetComponent<Animator>()));
        }

        for (int i = 0; i < Chests.ChestCount; ++i)
        {
            if (i >= chestLocations.Length)
            {
                Log.Error("UI", "Index out of range: chestIndex==" + i + " chestLocations.Length==" + chestLocations.Length, this);
                continue;
            }
            RectTransform chestLocation = chestLocations[i];
            // Slot placeholder images are hidden while chests occupy them. DisableChestOnClose
            // turns them back on for unopened chests.
            chestLocation.GetComponent<Image>().enabled = false;
        }
        this.OnChestsChanged();

        this.remainingChests = Chests.ChestsRemaining;
    }

    /// <summary>
    /// Prefab for the current set's graphic, used for every unopened chest.
    /// </summary>
    private GameObject SetupChestPrefab()
    {
        return ChestSpriteRegistry.GetChestPrefab(Chests.GraphicId);
    }

    /// <summary>
    /// Picks the prefab for a rarity from the loot rule's tables. It falls back to the default when
    /// the rule name is empty, the rule is missing, or the rarity has no table. For example, a rule
    /// with 3 tables and rarity 3 falls back.
    /// </summary>
    private GameObject SetupChestPrefab(string LootRuleName, int rarity)
    {
        if (string.IsNullOrEmpty(LootRuleName))
            return SetupChestPrefab();

        LootRule lootRule = Rules.Loot.TryGetValue(LootRuleName);
        if (lootRule == null)
            return SetupChestPrefab();

        if (rarity >= lootRule.Tables.Count)
        {
            return SetupChestPrefab();
        }
        return ChestSpriteRegistry.GetChestPrefab(lootRule.Tables[rarity].GraphicId);

    }

    /// <summary>
    /// Checks both the model count and the local count. With 1 open left, the first click drops the
    /// local count to 0, and a second click before the model updates returns here.
    /// </summary>
    public void ClickChest(Animator anim)
    {
        if (Chests.ChestsRemaining <= 0)
            return;
        if (this.remainingChests <= 0)
            return;
        --this.remainingChests;
        this.remainingChestDisplay.text = this.remainingChests.ToString();
        // The chest's parent is its slot, so glitter, launch and icon effects spawn in the same
        // place.
        StartCoroutine(OpeningChest(int.Parse(anim.gameObject.name), anim.transform.parent, anim, anim.GetComponent<Button>()));
    }

    /// <summary>
    /// Asks the model to open the chest, then polls every frame until the chest reports Opened and
    /// the animator's WaitingForLoot is true again. It then plays any rarity swap, shows the reward
    /// icon and awards or announces the content.
    /// </summary>
    private IEnumerator OpeningChest(int chestIndex, Transform parent, Animator anim, Button button)
    {
        coroutinesRunning++;
        anim.SetTrigger("Open");
        anim.SetBool("WaitingForLoot", false);
        button.interactable = false;
        Sound.Instance.Play("Impact/Wood/Explosion");
        // Gold is sampled before Chests.Open, so canGain below measures the room that existed
        // before this chest's reward.
        int preGold = Currencies.Get(Currency.Gold);
        Chests.Open(chestIndex);
        Chest chest = Chests.Get(chestIndex);
        if (chest == null)
        {
            Log.ErrorNullRef("UI", "Chests.Get(" + chestIndex + ")", this);
            yield break;
        }
        // If both conditions are not met within 5 seconds of frame time, the chest animation
        // resets, the button is re-enabled, the counter drops and the buttons refresh.
        float timeout = 5f;
        while (!chest.Opened || !anim.GetBool("WaitingForLoot"))
        {
            if (timeout <= 0)
            {
                anim.SetTrigger("Reset");
				button.interactable = true;
				coroutinesRunning--;
                SetButtonsActive();
                yield break;
            }
            timeout -= Time.deltaTime;
            // The entry is re-read every frame so the loop sees the model's current chest.
            chest = Chests.Get(chestIndex);
            yield return 0;
        }
        // For a chest with nonzero rarity, glitter plays for 0.6 seconds and then a rarity prefab
        // is spawned in the same slot and replaces this index in chests. The old chest is moved
        // last and hidden, and the glitter is moved after it so it draws on top.
        if (chest.Rarity != 0)
        {
            Transform transformGlitter = Instantiate<GameObject>(this.chestUpgradePrefab, parent).transform;
            transformGlitter.localPosition = Vector3.zero;
            yield return new WaitForSeconds(0.6f);
            // With no slot for this index, the swap is skipped and no animator receives HasLoot.
            if (chestIndex < chestLocations.Length)
            {
                RectTransform chestLocation = chestLocations[chestIndex];
                GameObject newChest = Instantiate<GameObject>(SetupChestPrefab(Chests.LootRuleName, chest.Rarity), chestLocation);
                newChest.transform.localPosition = Vector3.zero;
                newChest.name = chestIndex.ToString();
                newChest.SetActive(true);
                newChest.GetComponent<Button>().interactable = false;
                this.chests[chestIndex] = newChest.transform;
                anim.transform.SetAsLastSibling();
                anim.SetBool("Visible", false);
                transformGlitter.SetAsLastSibling();
                Sound.Instance.Play("Impact/Wood/Explosion");
                Animator newChestAnim = newChest.GetComponent<Animator>();
                newChestAnim.SetBool("Visible", true);
                newChestAnim.SetTrigger("ChestSwap");
                yield return new WaitForSeconds(1f);
                newChestAnim.SetBool("HasLoot", true);
            }
        }
        else
        {
            anim.SetBool("HasLoot", true);
        }
        this.openedNumbers.Add(chestIndex);
        this.remainingChestDisplay.text = Chests.ChestsRemaining.ToString();
        // Staging: 0.3 seconds, then the loot launch effect, then 0.3 seconds, then the reward
        // icon appears.
        yield return new WaitForSeconds(0.3f);
        Sound.Instance.Play("World/Ambush/Forest");
        GameObject lootLaunch = Instantiate<GameObject>(this.lootLaunchPrefab, parent);
        lootLaunch.transform.localPosition = Vector3.zero;
        lootLaunch.GetComponent<ChestRewardUFO>().SetValuesSpeed(30f, 0.5f);
        yield return new WaitForSeconds(0.3f);
        Sound.Instance.Play("UI/Collect/Unit");
        GameObject lostReward = Instantiate<GameObject>(this.lostRewardPrefab, parent);
        lostReward.SetActive(true);
        RewardIconDisplay rewardIconDisplay = lostReward.GetComponent<RewardIconDisplay>();
        SetSpriteAndColor(rewardIconDisplay, chest, false);

        lostReward.transform.localPosition = Vector3.zero;
        this.rewards.Add(lostReward.transform);

        if (chest.Content == LootContentType.Shards)
        {
            // The first shard reward goes to the first-shard panel when it is active and not
            // already showing. Other shards may trigger the new unit panel.
            if (firstShardPanel.gameObject.activeSelf && !firstShardPanel.IsBeingShown())
            {
                RenderTexture renderTexture = DownscaleAndBlur.Instance.CaptureAndBlur(dialogPanel.camera, dialogPanel.camera.pixelWidth / 4, dialogPanel.camera.pixelHeight / 4, string.Empty);
                firstShardPanel.Show(renderTexture, chest.UpgradeId.ToString(), SetButtonsActive);
            }
            else
            {
                NamedSprite upgradeNamedSprite = ShardSpriteRegistry.FindByName(chest.UpgradeId.ToString());
                CheckForNewTroll(chest.UpgradeId, upgradeNamedSprite.Sprite);
            }
        } else if (chest.Content == LootContentType.Gold)
        {
            // Room is measured against the pre-open balance. With max 1000 and amount 250: a
            // balance of 1000 gives 0, so nothing is harvested and the full-storage guide shows. A
            // balance of 900 gives 100, so 100 is harvested and the filled guide shows. A balance
            // of 500 gives 500, so all 250 are harvested.
            int canGain = Currencies.Max(Currency.Gold) - preGold;

            if (canGain == 0)
            {
                rewardIconDisplay.SetAvailable(false);
                if (!hasShowedGoldWarning)
                {
                    GuideRule rule = new GuideRule(Localization.Get("CHESTREWARD_GOLDSTORAGE_ALREADYFULL"), false, true)
                    {
                        Position = GuidePosition.BottomLeft
                    };
                    SceneService.LoadGuide(LocationType.ChestSelect, rule);
                    hasShowedGoldWarning = true;
                }
                // The wait, and the wait for the guide to close, keep coroutinesRunning above
                // zero, so Continue stays hidden until the guide is dismissed.
                yield return new WaitForSeconds(1f);
                while (Guide.Instance.IsOpen)
                    yield return null;
            } else if (canGain < chest.Amount)
            {
                rewardIconDisplay.SetAvailable(false);
                HarvestingEffectManager.Instance.Harvest(null, button.transform, new CurrencyValue(Currency.Gold, canGain));
                if (!hasShowedGoldWarning)
                {
                    GuideRule rule = new GuideRule(Localization.Get("CHESTREWARD_GOLDSTORAGE_FILLED"), false, true)
                    {
                        Position = GuidePosition.BottomLeft
                    };
                    SceneService.LoadGuide(LocationType.ChestSelect, rule);
                    hasShowedGoldWarning = true;
                }
                yield return new WaitForSeconds(1f);
                while (Guide.Instance.IsOpen)
                    yield return null;
            } else
            {
                HarvestingEffectManager.Instance.Harvest(null, button.transform, new CurrencyValue(Currency.Gold, chest.Amount));
            }
        } else if (chest.Content == LootContentType.Gems)
            HarvestingEffectManager.Instance.Harvest(null, button.transform, new CurrencyValue(Currency.Gems, chest.Amount));
        else if (chest.Content == LootContentType.Supply)
            HarvestingEffectManager.Instance.Harvest(null, button.transform, new CurrencyValue(Currency.Supply, chest.Amount));
        yield return new WaitForSeconds(0.3f);

        // Buttons are refreshed only when the last running opening finishes, so parallel openings
        // do not re-enable Continue early.
        coroutinesRunning--;
        if (coroutinesRunning == 0)
            SetButtonsActive();
    }

    /// <summary>
    /// Maps chest content to an icon, a tint and an amount label. None leaves an empty sprite, a
    /// fully transparent color and an empty label. Unknown content is logged and throws.
    /// </summary>
    private void SetSpriteAndColor(RewardIconDisplay iconDisplay, Chest chest, bool denied)
    {
        Sprite namedIcon = new Sprite();
        Color namedIconColor = new Color(0f, 0f, 0f, 0f);
        string amount = string.Empty;
        switch (chest.Content)
        {
            case LootContentType.None:
                break;
            case LootContentType.Experience:
                // Experience looks for a sprite named "Experience" followed by the item id, and
                // falls back to the generic experience sprite.
                NamedSprite expSprite = RewardSpriteRegistry.FindByName("Experience" + chest.ConsumableItemId) ?? RewardSpriteRegistry.Experience;
                namedIcon = expSprite.Sprite;
                namedIconColor = expSprite.Color;
                amount = chest.Amount.ToString();
                break;
            case LootContentType.Gems:
                NamedSprite gemSprite = RewardSpriteRegistry.Gems;
                namedIcon = gemSprite.Sprite;
                namedIconColor = gemSprite.Color;
                amount = chest.Amount.ToString();
                break;
            case LootContentType.Gold:
                NamedSprite goldSprite = RewardSpriteRegistry.Gold;
                namedIcon = goldSprite.Sprite;
                namedIconColor = goldSprite.Color;
                amount = chest.Amount.ToString();
                break;
            case LootContentType.Supply:
                NamedSprite supplySprite = RewardSpriteRegistry.Supply;
                namedIcon = supplySprite.Sprite;
                namedIconColor = supplySprite.Color;
                amount = chest.Amount.ToString();
                break;
            case LootContentType.Shards:
                NamedSprite shardSprite = ShardSpriteRegistry.FindByName(chest.UpgradeId.ToString());
                namedIcon = shardSprite.Sprite;
                namedIconColor = shardSprite.Color;
                amount = chest.Amount.ToString();
                break;
            case LootContentType.WarchiefExperience:
                NamedSprite warchiefExperienceSprite = RewardSpriteRegistry.WarchiefXP;
                namedIcon = warchiefExperienceSprite.Sprite;
                namedIconColor = warchiefExperienceSprite.Color;
                // The label gets an XP suffix, so 50 shows as "50XP".
                amount = chest.Amount.ToString() + "XP";
                break;
            default:
                Log.Error("StaticReward", "No condition for chest content '" + chest.Content + "'");
                throw new ArgumentOutOfRangeException();
        }
        iconDisplay.SetValues(
            namedIcon,
            amount,
            denied,
            true,
            namedIconColor);
    }

    /// <summary>
    /// If the shard's upgrade can be unlocked and the new unit panel is not already showing, shows
    /// that panel over a quarter-resolution blurred capture of the dialog camera. The panel
    /// refreshes the buttons when it closes.
    /// </summary>
    private void CheckForNewTroll(UpgradeId upgradeID, Sprite icon)
    {
        UpgradeRule upgradeRule = Rules.Upgrades[upgradeID.ToString()];
        var upgrade = Upgrades.Instance.Upgrade(upgradeRule);
        if (upgrade.Unlockable)
        {
            if (!newUnitPanel.IsBeingShown())
            {
                RenderTexture renderTexture = DownscaleAndBlur.Instance.CaptureAndBlur(dialogPanel.camera, dialogPanel.camera.pixelWidth / 4, dialogPanel.camera.pixelHeight / 4, string.Empty);
                newUnitPanel.Show(renderTexture, icon, upgradeRule, SetButtonsActive);
            }
        }
    }

    /// <summary>
    /// Ignored while any opening runs or a popup is showing. Both handlers are removed before
    /// closing, and Open adds them back if another set follows.
    /// </summary>
    public void ClickClose()
    {
        if (coroutinesRunning > 0)
            return;
        if ((firstShardPanel.gameObject.activeSelf && firstShardPanel.IsBeingShown())
            || (newUnitPanel && newUnitPanel.IsBeingShown()))
            return;
        UIStack.Stack.StackChanged -= OnStackChanged;
        Chests.ChestsChanged -= OnChestsChanged;
        // Disabled at once so a second tap cannot start a second close.
        ButtonContinue.interactable = false;
        StartCoroutine(ClosePanel());
    }

    /// <summary>
    /// Hides every control and disables the chests, then after 0.2 seconds closes the current set
    /// in the model. After another 0.2 seconds it refreshes an open chest shop, and finally either
    /// reopens for the next queued set or leaves.
    /// </summary>
    private IEnumerator ClosePanel()
    {
        DebugButtonPanel.ChestSelect = false;
        ButtonGemsForChests.interactable = false;
        ButtonWatchAdForChest.interactable = false;
        ButtonContinue.gameObject.SetActive(false);
        this.remainingPanel.SetActive(false);

        for (int i = 0; i < Chests.ChestCount; ++i)
            DisableChestOnClose(i);

        yield return new WaitForSeconds(0.2f);

        // A one-shot handler that removes itself on the next ChestsChanged.
        Chests.ChestsChanged += OnChestClosed;
        Chests.CloseCurrent();
        yield return new WaitForSeconds(0.2f);
        if (ChestShopPanel.HasInstance() && ChestShopPanel.Instance.IsOpen)
        {
            ChestShopPanel.Instance.Refresh();
        }
        // More loot is queued, so the panel closes and reopens. Open reads the same stack context,
        // so the background, fromStage and OnClose carry over.
        if (Chests.LootQueueCount > 0)
        {
            base.Close();
            yield return new WaitForSeconds(0.2f);
            Open();
        } else
        {
            if (fromStage)
            {
                // From a stage, the panel closes after the return to the origin scene. Otherwise
                // it pops itself off the UI stack.
                StartCoroutine(Stage.Instance.ReturnToOriginScene(() => this.Close()));
            } else
            {
                PopSelf();
            }

            // Called right after the exit begins, so it can run before ReturnToOriginScene
            // finishes.
            if (OnClosePanel != null)
            {
                OnClosePanel();
            }
        }
    }

    /// <summary>
    /// Disables every chest button. Opened chests stay visible with their slot image hidden.
    /// Unopened chests are hidden and their slot image is shown again. Missing pieces are logged
    /// instead of throwing, and a null chest still gets its slot image shown.
    /// </summary>
    private void DisableChestOnClose(int chestIndex)
    {
        if (chestIndex >= chests.Length)
        {
            Log.Error("UI", "Index out of range: chestIndex==" + chestIndex + " chests.Length==" + chests.Length, this);
            return;
        }
        Transform chestTransform = chests[chestIndex];
        if (chestTransform == null)
            Log.ErrorNullRef("UI", "chests[" + chestIndex + "]", this);
        else
        {
            Button button = chestTransform.GetComponent<Button>();
            if (button == null)
                Log.ErrorNullRef("UI", "button", this);
            else
                button.interactable = false;
            if (this.openedNumbers.Contains(chestIndex))
                return;
            Animator animator = chestTransform.GetComponent<Animator>();
            if (animator == null)
                Log.ErrorNullRef("UI", "animator", this);
            else
                animator.SetBool("Visible", false);
        }
        if (chestIndex >= chestLocations.Length)
        {
            Log.Error("UI", "Index out of range: chestIndex==" + chestIndex + " chestLocations.Length==" + chestLocations.Length, this);
            return;
        }
        RectTransform chestLocation = chestLocations[chestIndex];
        Image image = chestLocation.GetComponent<Image>();
        if (image == null)
            Log.ErrorNullRef("UI", "image", this);
        else
            image.enabled = true;
    }

    private void OnChestClosed()
    {
        Chests.ChestsChanged -= OnChestClosed;
    }

    /// <summary>
    /// Fades the ring toward fully visible when no opens remain and toward hidden otherwise, at 2
    /// per second, so a full fade takes 0.5 seconds. It follows the local count, so it reacts as
    /// soon as the last chest is clicked.
    /// </summary>
    void Update()
    {
        if (this.ringBG.alpha != (remainingChests == 0 ? 1 : 0))
            this.ringBG.alpha = Mathf.MoveTowards(this.ringBG.alpha, (float)(remainingChests == 0 ? 1 : 0), Time.deltaTime * 2f);
    }

    /// <summary>
    /// With enough gems, every button is disabled and the model buys more opens. The ChestsChanged
    /// handler then restores the count and buttons. Without enough gems, the gem shop opens over
    /// the current background.
    /// </summary>
    public void ClickBuy()
    {
        if (Currencies.Has(Currency.Gems, Chests.ChestGemCost))
        {
            ButtonGemsForChests.interactable = false;
            ButtonWatchAdForChest.interactable = false;
            ButtonContinue.gameObject.SetActive(false);

            Chests.PurchaseOpens();

            Sound.Instance.Play("Shop/SpendGems");
        } else
        {
            Brimedor.SceneService.LoadGemShop(dialogPanel.Background.mainTexture);
        }
    }

    /// <summary>
    /// Disables every button and hands Chests.WatchAdForOpens to the ad service as its callback.
    /// </summary>
    public void ClickMovie()
    {
        ButtonGemsForChests.interactable = false;
        ButtonWatchAdForChest.interactable = false;
        ButtonContinue.gameObject.SetActive(false);
        AdService.Instance.ShowVideoAd("ChestSelect", Chests.WatchAdForOpens);
    }

    /// <summary>
    /// Whenever the UI stack changes while this panel's content is active, every chest animator is
    /// reset to visible, with HasLoot matching the model's Opened flag.
    /// </summary>
    private void OnStackChanged()
    {
        FSMState state = UIStack.Stack.Peek();

        if (Content.activeInHierarchy)
        {
            for (int i = 0; i < chests.Length; i++)
            {
                chests[i].GetComponent<Animator>().SetBool("Visible", true);
                chests[i].GetComponent<Animator>().SetBool("HasLoot", Chests.Get(i).Opened);
                chests[i].GetComponent<Animator>().SetTrigger("Reset");
            }
        }
    }

    /// <summary>
    /// Builds labeled debug values. openedNumbers is joined with a trailing comma, as in "0,3,".
    /// Chest Opened flags are grouped three per entry, keyed by each group's last index, so 7
    /// chests give Chests2, Chests5 and Chests6.
    /// </summary>
    public Dictionary<string, string> Debug()
    {
        Dictionary<string, string> debugInfo = new Dictionary<string, string>();
        debugInfo["remainingChests"] = "remainingChests: " + this.remainingChests;
        debugInfo["coroutinesRunning"] = "coroutinesRunning: " + this.coroutinesRunning;
        debugInfo["fromStage"] = "fromStage: " + this.fromStage;
        string debugString = string.Empty;
        foreach (int i in this.openedNumbers)
        {
            debugString += i + ",";
        }
        debugInfo["openedNumbers"] = "openedNumbers: " + debugString;
        debugInfo["ServerInfo"] = "v Server Info v";
        int j = 0;
        string chestString = string.Empty;
        for (int i = 0; i < Chests.ChestCount; i++)
        {
            chestString += Chests.Get(i).Opened + ",";
            if (j == 2 || i == Chests.ChestCount - 1)
            {
                j = 0;
                debugInfo["Chests" + i] = chestString;
                chestString = string.Empty;
            } else
            {
                j++;
            }
        }
        return debugInfo;
    }
}
