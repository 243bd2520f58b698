/*
 * Opens and closes the game's popups. The dialog, XP reward, last-resort and system popups are
 * opened by packing the arguments into a context object and passing it to a SceneService loader,
 * with null for the two trailing arguments. Closing goes the other way: each Close method passes
 * its serialized SceneState to GoBackInStackOrClose, which sends that scene's state machine to
 * offState. Opening therefore needs no inspector setup, but closing depends on the scene fields
 * and offState being assigned. The can't-afford path picks a popup by currency type and, for gold
 * and supply, works out the missing amount from the current balance before loading the
 * missing-currency scene.
 */
using Brimedor;
using Brimedor.Campaign;
using static Brimedor.DialogPopup;
using static Brimedor.LastResort;
using static Brimedor.SystemPopup;
using Brimedor.Village;
using Brimedor.Village.UI;
using static Brimedor.XPReward;
using Polyglot;
using System;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;

public class PopupService : ServiceSingleton<PopupService>
{
	/// <summary>
	/// Read only by CloseDialogPopup. If it is left unassigned, the dialog still opens through
	/// SceneService but cannot be closed through this service.
	/// </summary>
	[SerializeField]
	private SceneState dialogScene;

	[SerializeField]
	private SceneState lastResortScene;

	[SerializeField]
	private SceneState xpRewardScene;
    [SerializeField]
    private SceneState warchiefLevelCollectScene;
    [SerializeField]
	private SceneState systemPopupScene;

	[SerializeField]
	private SceneState bannerScene;

	/// <summary>
	/// This single target state is shared by every Close method, so changing it changes how all of
	/// them close.
	/// </summary>
	[SerializeField]
	private Brimedor.StateMachine.StateDesc offState;

	public void ShowBannerPopup(string textKey)
	{

	}

	/// <summary>
	/// Takes localization keys; ShowDialogPopupLocalized takes text that is already localized.
	/// </summary>
	public void ShowDialogPopup(string titleKey, string descriptionKey, string okButtonKey, UnityAction okButtonAction = null, string cancelButtonKey = null, UnityAction cancelButtonAction = null)
	{
		DialogPopupContext ctx = new DialogPopupContext(titleKey, descriptionKey, okButtonKey, okButtonAction, cancelButtonKey, cancelButtonAction);
		SceneService.LoadDialogPopup(ctx, null, null);
	}

    public void ShowXPReward(DbLevelUp xpReward)
	{
        XPRewardContext ctx = new XPRewardContext(xpReward);
        SceneService.LoadXPReward(ctx, null, null);
	}
    public void ShowWarchiefLevelCollect(DbLevelUp xpReward)
    {
        XPRewardContext ctx = new XPRewardContext(xpReward);
    }

    public void ShowLastResort(UnityAction okButtonAction = null, UnityAction cancelButtonAction = null, int cost = 0)
	{
		LastResortContext ctx = new LastResortContext(okButtonAction, cancelButtonAction, cost);

		// The background is captured at a quarter of the camera's resolution, e.g. 1920x1080
		// becomes 480x270, then blurred and handed to InfoPanel before the scene loads.
		Camera cam = Singleton<Layout>.Instance.BackgroundCamera;

		// Integer division truncates, so an odd size such as 1366 wide gives 341.
		RenderTexture blurredImage = Singleton<DownscaleAndBlur>.Instance.CaptureAndBlur(
			cam, cam.pixelWidth / 4, cam.pixelHeight / 4, "UI");

		// Assigned before LoadLastResort is called, so the blurred image is already in place when
		// the scene loads.
		InfoPanel.currentBackground = blurredImage;

		SceneService.LoadLastResort(ctx, null, null);
	}

	public void ShowDialogPopupLocalized(string titleText, string descriptionText, string okButtonText, UnityAction okButtonAction = null, string cancelButtonText = null, UnityAction cancelButtonAction = null)
	{
		// Built with the empty constructor and filled through OpenLocalized instead of the
		// key-taking constructor. That choice is what separates this path from ShowDialogPopup.
		DialogPopupContext dialogPopupContext = new DialogPopupContext();
		dialogPopupContext.OpenLocalized(titleText, descriptionText, okButtonText, okButtonAction, cancelButtonText, cancelButtonAction);
		SceneService.LoadDialogPopup(dialogPopupContext, null, null);
	}

	public void ShowSystemPopup(string titleText, string descriptionText, UnityAction<string> callback, params string[] buttons)
	{
		// When no button labels are passed, buttons is an empty array, not null.
		SystemPopupContext ctx = new SystemPopupContext(titleText, descriptionText, callback, buttons);
		SceneService.LoadSystemPopup(ctx, null, null);
	}

	public void ShowCantAffordPopup(CurrencyValue cost, Camera camera, Action finishSuccess = null)
	{
		// Other currency types show no popup.
		switch (cost.Type)
		{
		case Currency.Gold:
			ShowCantAffordGoldPopup(cost, finishSuccess, camera);
			break;
		case Currency.Supply:
			ShowCantAffordSupplyPopup(cost, finishSuccess, camera);
			break;
		case Currency.Gems:
			ShowCantAffordGemsPopup(cost);
			break;
		}
	}

	private void ShowCantAffordSupplyPopup(CurrencyValue cost, Action finishSuccess, Camera camera)
	{
		// The result is not clamped. A balance of 600 against a cost of 500 passes a value of
		// -100.
		int @int = Currencies.Get(Currency.Supply);
		// Asks only for the shortfall: a cost of 500 supply with 320 held requests 180.
		int value = cost.Value - @int;
		SceneService.LoadMissingCurrency(camera, new CurrencyValue
		{
			Value = value,
			Type = Currency.Supply
		}, finishSuccess, null, null);
	}

	private void ShowCantAffordGoldPopup(CurrencyValue cost, Action finishSuccess, Camera camera)
	{
		int @int = Currencies.Get(Currency.Gold);
		// Same shortfall calculation as the supply popup, read from the gold balance.
		int value = cost.Value - @int;
		SceneService.LoadMissingCurrency(camera, new CurrencyValue
		{
			Value = value,
			Type = Currency.Gold
		}, finishSuccess, null, null);
	}

	private void ShowCantAffordGemsPopup(CurrencyValue cost)
	{
		// Gems open the gem shop on the village camera instead of a missing-currency popup, and
		// the camera argument is not used.
		SceneService.LoadGemShop(Singleton<VillageOverlay>.Instance.VillageCamera, cost.Value, null, null, "UI");
	}

	public void CloseLastResort()
	{
		this.GoBackInStackOrClose(this.lastResortScene);
	}

	public void CloseXPReward()
	{
        this.GoBackInStackOrClose(this.xpRewardScene);
	}
    public void CloseWarchiefLevelCollect()
    {
        this.GoBackInStackOrClose(this.warchiefLevelCollectScene);
    }

    public void CloseDialogPopup()
	{
		this.GoBackInStackOrClose(this.dialogScene);
	}

	public void CloseSystemPopup()
	{
		this.GoBackInStackOrClose(this.systemPopupScene);
	}

	/// <summary>
	/// Every popup closes the same way, by moving that scene's state machine to the shared off
	/// state.
	/// </summary>
	private void GoBackInStackOrClose(SceneState scene)
	{
		// A null scene, such as an unassigned inspector field, is logged, and the popup is left
		// open.
		if (scene == null)
		{
			Log.ErrorNullRef("GUI.Popup", "scene", this);
			return;
		}
		// The scene's own state machine is moved, so only that popup closes and the others keep
		// their states.
		Brimedor.StateMachine.FSMService.Go(scene.State.FSM, this.offState);
	}
}
