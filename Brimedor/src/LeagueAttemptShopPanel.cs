/*
 * Shows a dialog that sells one more league attempt for gems or for watching an ad, then runs an
 * action supplied by whoever opened it. Open takes a LeagueAttemptShopContext from the UI stack
 * for the current scene state, uses its texture as the dialog background, and subscribes
 * UpdateDisplay to league-group and account updates; Close removes those subscriptions.
 * UpdateDisplay refreshes the price, the count still for sale and the attempt panel, and pops the
 * dialog as soon as no ticket can be bought. Both purchase paths pop the dialog before invoking
 * Context.CompleteAction.
 */
using TrollsModel;
using UnityEngine;
using UnityEngine.UI;
using System;
using Polyglot;
using Brimedor;

public class LeagueAttemptShopPanel : StateDialogSingleton<LeagueAttemptShopPanel>
{
    /// <summary>
    /// Holds what the opener supplies: a background texture and an action to run after a successful
    /// purchase. Open fetches it from the UI stack.
    /// </summary>
    public class LeagueAttemptShopContext
    {
        public RenderTexture Texture { get; set; }
        public Action CompleteAction { get; set; }

        public LeagueAttemptShopContext(Action action, RenderTexture texture)
        {
            Texture = texture;
            CompleteAction = action;
        }
    }

    public AttemptPanel CurrentAttemptPanel;
    public Text GemPriceText;
    public LocalizedText NoMoreAttemptsText;
    public LocalizedText BuyableAttemptsText;
    public GameObject WatchAdButton;
    private bool active;
    private float duration = 0.5f;
    private float timer;
    private ServerTimer ticketTimer;
    static Action ann;
    /// <summary>
    /// Static, so Open replaces it each time and the purchase handlers read whatever the last Open
    /// found.
    /// </summary>
    public static LeagueAttemptShopContext Context { get; set; }

    protected override void Open()
    {
        base.Open();
        // The `as` cast gives null if the stored context is of another type, and the next line
        // then fails on Context.Texture.
        Context = UIStack.Stack.GetContext(Scene.State) as LeagueAttemptShopContext;
        dialogPanel.Background.texture = Context.Texture;
        League.GroupUpdated += UpdateDisplay;
        LoginServer.AccountUpdated += UpdateDisplay;
        // Drawn once directly so the dialog is filled before any update event arrives.
        UpdateDisplay();
    }

    protected override void Close()
    {
        base.Close();
        League.GroupUpdated -= UpdateDisplay;
        LoginServer.AccountUpdated -= UpdateDisplay;
    }

    private void UpdateDisplay()
    {
        // Also closes the dialog: once no ticket can be bought, for example after the last
        // purchase, it pops itself instead of showing stale values.
        if (!League.CanPurchaseTicket)
        {
            UIStack.Stack.Pop();
            return;
        }

        if (GemPriceText != null)
        {
            GemPriceText.text = "" + League.TicketCost.Value;
        }

        if (BuyableAttemptsText != null)
        {
            // The localized text keeps its parameter list between refreshes, so the first refresh
            // adds slot 0 and later ones overwrite it. For example, 3 tickets for sale shows "x3".
            if (BuyableAttemptsText.Parameters.Count == 0)
            {
                BuyableAttemptsText.AddParameter("x" + League.TicketsAvailableForPurchase);
            }
            else
            {
                BuyableAttemptsText.Parameters[0] = "x" + League.TicketsAvailableForPurchase;
            }
        }

        NoMoreAttemptsText.SetParameter(Polyglot.Localization.Get("LEAGUE_TITLE"));
        NoMoreAttemptsText.Key = "ATTEMPTSHOP_NOMOREATTEMPTS";

        BuyableAttemptsText.Key = "ATTEMPTSHOP_CANSTILLBUYXMORE";
        ticketTimer = ServerTimers.Get("LeagueTicket");
        WatchAdButton.SetActive(League.CanWatchAdForAttempt);

        CurrentAttemptPanel.Initialize(League.MaxFreeTickets,
                                      League.MaxTicketsAvailableForPurchase,
                                      League.CurrentFreeTickets,
                                      League.TicketsAvailableForPurchase);
    }

    public void BuyAttempt()
    {
        if (League.CanPurchaseTicket)
        {
            // Without enough gems the gem shop is opened and this dialog stays on the stack.
            if (Currencies.Get(TrollsModel.Rules.Currency.Gems) >= League.TicketCost.Value)
            {
                League.LeagueTicketTimer.Purchase();
                // Popping first means CompleteAction runs with this dialog already gone.
                UIStack.Stack.Pop();
                if (Context.CompleteAction != null)
                {
                    Context.CompleteAction();
                }
            }
            else
            {
                SceneService.LoadGemShop(dialogPanel.camera);
            }
        }
    }

    public void WatchAdForAttempt()
    {
        if (League.CanWatchAdForAttempt)
        {
            // The pop and CompleteAction run only from the completion callback handed to the ad
            // purchase.
            League.LeagueTicketTimer.PurchaseByWatchingAd("AttemptShop", () => {
                UIStack.Stack.Pop();
                if (Context.CompleteAction != null)
                {
                    Context.CompleteAction();
                }
            });
        }
        else
        {
            Log.Error("AttemptShop", "Servertimer 'LeagueTicketis null");
            // Hides the ad button when watching an ad for an attempt is not allowed.
            WatchAdButton.SetActive(false);
        }
    }
}
