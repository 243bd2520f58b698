/*
 * Promo code entry dialog. OK sends the input text to PromoCodeService, and the service's events
 * drive the popup: both buttons are disabled while busy, the label switches to the error key on
 * failure, and on success it is reset and the popup closes.
 */
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

public class PromoCodePopup : Brimedor.StateDialogSingleton<PromoCodePopup>
{
	[SerializeField] InputField input;
	public InputField Input { get { return input; } }

	[SerializeField] Button okButton;
	Button OkButton { get { return okButton; } set { okButton = value; } }

	[SerializeField] Text label;

	protected override void Initialize()
	{
		// Removing before adding keeps repeated Initialize calls from registering the same handler
		// twice.
		PromoCodeService.Instance.IsBusyChanged -= InstanceOnIsBusyChanged;
		PromoCodeService.Instance.IsBusyChanged += InstanceOnIsBusyChanged;
		
		PromoCodeService.Instance.Error -= ErrorOccured;
		PromoCodeService.Instance.Error += ErrorOccured;
		
		PromoCodeService.Instance.Success -= Success;
		PromoCodeService.Instance.Success += Success;
	}

	public void OnEnable()
	{
		// The label receives a localization key, and the OnLocalize message lets its components
		// translate it.
		label.text = "PromoCode.Description";
		label.SendMessage("OnLocalize");
	}

	void Success(TrollsModel.PromoCodeResponse obj)
	{
		label.text = "PromoCode.Description";
		label.SendMessage("OnLocalize");

		Close();
	}

	void ErrorOccured(string error)
	{
		label.text = "PromoCode.Error";
		label.SendMessage("OnLocalize");
	}

	void InstanceOnIsBusyChanged(bool isBusy)
	{
		CloseButton.Interactable = !isBusy;
		OkButton.interactable    = !isBusy;
	}

	public void OnOkButton()
	{
		PromoCodeService.Instance.UnlockPromoCode(Input.text);
	}
}
