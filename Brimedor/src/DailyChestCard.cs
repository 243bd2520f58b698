/*
 * UI card for one chest in the chest shop, bound to a ServerTimer that holds its free tickets,
 * purchase cost and ad availability. UpdateLayout stores that timer, recolors the card from one
 * reference color and toggles the collect, buy and ad buttons; the three action methods then rely
 * on the stored timer. Each action starts ChestShopPanel's WaitForResponse coroutine on this card
 * before asking ServerTimers to collect. Buying without enough currency opens the missing-currency
 * scene instead. SetWarchiefLevelLock separately covers the card with a level blocker.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Brimedor;
using Polyglot;
using Brimedor.StateMachine;
using Brimedor.Village.Shop;
using TrollsModel.Rules;

public class DailyChestCard : MonoBehaviour {

    public string TitleKey;
    public Sprite ChestSprite;
    public Color ReferenceColor;

    public LocalizedText TitleText;

    public Image BannerImage;
    public Image ChestImage;
    public Image GlowImage;
    public Image ShineImage;

    public Image OfferBackgroundImage;
    public Image OfferGradientImage;
    public Image OfferTopBorderImage;
    public Image OfferBottomBorderImage;

    public Text ChestAmountText;
    public Text NextFreeChestTimerText;

    public IntLabel PriceText;
    public GameObject PriceGemIcon;
    public GameObject PriceGoldIcon;

    public ScrollRectFocus ScrollFocus;

    [SerializeField]
    private Button collectFreeButton;
    public Button CollectFreeButton { get { return collectFreeButton; } set { collectFreeButton = value; } }

    [SerializeField]
    private Button openButton;
    public Button OpenButton { get { return openButton; } set { openButton = value; } }

    [SerializeField]
    private Button buyButton;
    public Button BuyButton { get { return buyButton; } set { buyButton = value; } }

    [SerializeField]
    private Button buyForAdButton;
    public Button BuyForAdButton { get { return buyForAdButton; } set { buyForAdButton = value; } }

    [SerializeField]
    private Button unavailableButton;
    public Button UnavailableButton { get { return unavailableButton; } set { unavailableButton = value; } }

    public float ScrollSpeed = 0.2f;

    public GameObject WarchiefLevelBlocker;
    public Text WarchiefLevelRequirement;

    public GameObject currentAmountPanel;

    ServerTimer chestServerTimer;

    /// <summary>
    /// All colors derive from ReferenceColor in HSV: the banner is slightly less saturated, the
    /// glow more saturated and brighter, and the borders darker, more saturated and hue-shifted.
    /// Subtracting Color.black * k only lowers alpha by k, because black is (0,0,0,1). That leaves
    /// the shine at alpha 0.5 and the offer background at 0.3.
    /// </summary>
    [ExposeInEditor]
    public void SetSpritesAndColors()
    {
        float h = 0;
        float s = 0;
        float v = 0;
        Color.RGBToHSV(ReferenceColor, out h, out s, out v);

        ChestImage.sprite = ChestSprite;
        BannerImage.color = Color.HSVToRGB(h, s - 0.1f, v);
        GlowImage.color = Color.HSVToRGB(h, s + 0.1f, v + 0.1f);
        ShineImage.color = Color.HSVToRGB(h - 0.1f, s - 0.35f, v + 0.7f) - Color.black * 0.5f;

        OfferBackgroundImage.color = Color.HSVToRGB(h, s - 0.05f, v - 0.2f) - Color.black * 0.7f;
        OfferGradientImage.color = Color.HSVToRGB(h, s - 0.1f, v + 0.1f);
        OfferTopBorderImage.color = Color.HSVToRGB(h + 0.05f, s + 0.25f, v - 0.4f);
        OfferBottomBorderImage.color = Color.HSVToRGB(h + 0.05f, s + 0.25f, v - 0.4f);

        TitleText.Key = TitleKey;
    }

    /// <summary>
    /// With active true it hides the glow, shine, amount panel and the collect, unavailable, open
    /// and buy buttons, then shows the blocker with the level. False shows all of them at once, so
    /// UpdateLayout is needed afterwards to choose the right buttons.
    /// </summary>
    public void SetWarchiefLevelLock(bool active, int level)
    {
        GlowImage.gameObject.SetActive(!active);
        ShineImage.gameObject.SetActive(!active);

        currentAmountPanel.gameObject.SetActive(!active);

        CollectFreeButton.gameObject.SetActive(!active);
        UnavailableButton.gameObject.SetActive(!active);
        OpenButton.gameObject.SetActive(!active);
        BuyButton.gameObject.SetActive(!active);

        WarchiefLevelBlocker.SetActive(active);
        WarchiefLevelRequirement.text = "" + level;
    }

    /// <summary>
    /// A null timer is logged and ignored, and the previous timer stays stored. The buttons follow
    /// the timer: with 2 tickets the collect button, glow and shine appear and the amount reads 2;
    /// with 0 they hide and the timer text shows the wait.
    /// </summary>
    public void UpdateLayout(ServerTimer serverTimer)
    {
        if (serverTimer == null)
        {
            Log.Error("DailyChestPanel", "The chest servertimer is null. Returning");
            return;
        }
        chestServerTimer = serverTimer;

        SetSpritesAndColors();

        bool canBeCollected = chestServerTimer.Tickets > 0;
        bool hasAd = chestServerTimer.PurchaseableByWatchingAd;
        bool canBePurchased = chestServerTimer.PurchaseableForCurrency;

        CollectFreeButton.gameObject.SetActive(canBeCollected);
        BuyForAdButton.gameObject.SetActive(hasAd);
        BuyButton.gameObject.SetActive(canBePurchased);
        // Price icons and value are refreshed only when buying is possible; otherwise the buy
        // button is hidden and keeps its old values.
        if (canBePurchased) {
            PriceGemIcon.SetActive(serverTimer.PurchaseCost.Type == Currency.Gems);
            PriceGoldIcon.SetActive(serverTimer.PurchaseCost.Type == Currency.Gold);
            PriceText.Value = chestServerTimer.PurchaseCost.Value;
        }

        // Open is always hidden and Unavailable always shown here, whatever the timer's state.
        OpenButton.gameObject.SetActive(false);
        UnavailableButton.gameObject.SetActive(true);

        NextFreeChestTimerText.text = TimerText(serverTimer);
        
        int ticketAmount = chestServerTimer.Tickets;

        ChestAmountText.text = "Amount: " + ticketAmount;

        ShineImage.gameObject.SetActive(canBeCollected);
        GlowImage.gameObject.SetActive(canBeCollected);
    }

    /// <summary>
    /// The coroutine runs on this card, so Unity stops it if the card's GameObject is deactivated
    /// or destroyed.
    /// </summary>
    public void CollectFreeChest()
    {
        if (chestServerTimer == null)
        {
            Log.Error("DailyChestPanel", "The chest servertimer is null. Returning");
            return;
        }

        StartCoroutine(ChestShopPanel.Instance.WaitForResponse());

        ServerTimers.Instance.Collect(chestServerTimer.Name);
    }

    /// <summary>
    /// Equal balance counts as affordable, so a 50-gem cost with exactly 50 gems purchases.
    /// Purchase is called before Collect.
    /// </summary>
    public void PurchaseAndCollectChest()
    {
        if (chestServerTimer == null)
        {
            Log.Error("DailyChestPanel", "The chest servertimer is null. Returning");
            return;
        }

        if (chestServerTimer.PurchaseCost.Value <= Currencies.Get(chestServerTimer.PurchaseCost.Type))
        {
            StartCoroutine(ChestShopPanel.Instance.WaitForResponse());
            chestServerTimer.Purchase();
            ServerTimers.Instance.Collect(chestServerTimer.Name);
        }
        else
        {
            // Opens the missing-currency scene on the chest shop's dialog camera; the empty
            // callback means nothing resumes afterwards.
            SceneService.LoadMissingCurrency(ChestShopPanel.Instance.DialogPanel.camera, chestServerTimer.PurchaseCost, () => { });
        }
    }

    /// <summary>
    /// Chests not marked as ad-purchasable are refused. Otherwise, waiting and collecting happen
    /// inside the callback handed to PurchaseByWatchingAd.
    /// </summary>
    public void PurchaseForAdAndCollectChest()
    {
        if (chestServerTimer == null)
        {
            Log.Error("DailyChestPanel", "The chest servertimer is null. Returning");
            return;
        }

        if (!chestServerTimer.PurchaseableByWatchingAd)
        {
            Log.Error("DailyChestPanel", "The chest '" + chestServerTimer.Name + "' is not PurchaseableByWatchingAd. Returning");
            return;
        }

        chestServerTimer.PurchaseByWatchingAd("ChestShop", () => {
            StartCoroutine(ChestShopPanel.Instance.WaitForResponse());
            ServerTimers.Instance.Collect(chestServerTimer.Name);
        });
    }

    /// <summary>
    /// With tickets, shows the localized available-now text; otherwise, the seconds until
    /// collectable formatted by TimeFormat.
    /// </summary>
    private static string TimerText(ServerTimer serverTimer)
    {
        return serverTimer.Tickets > 0 ? Localization.Get("CHEST_AVAILABLENOW") : TimeFormat.ToString(ServerTimers.SecondsUntilCollectable(serverTimer.Name));
    }

    /// <summary>
    /// Waits the given scaled-time seconds, then runs the action.
    /// </summary>
    IEnumerator WaitThenDoAction(float duration, Action action)
    {
        yield return new WaitForSeconds(duration);
        action();
    }
}
