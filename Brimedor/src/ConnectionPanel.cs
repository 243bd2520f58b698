/*
 * Connection dialog with an error panel and its text, a warning panel, a button and a spinner for
 * when the server is not available. Callers toggle each piece separately, and the error close
 * button hides both the error and the whole content.
 */
using UnityEngine;
using UnityEngine.UI;
using Brimedor;
using Polyglot;
using Brimedor.StateMachine;

public class ConnectionPanel : StateDialogSingleton<ConnectionPanel> {

	[SerializeField]
	private ButtonContent button;

	public ButtonContent Button
	{
		get { return button; }
		set { button = value; }
	}

	[SerializeField]
	private ContentPanel errorContent;

	public ContentPanel ErrorContent
	{
		get { return errorContent; }
		set { errorContent = value; }
	}

	[SerializeField]
	private ContentPanel warningContent;

	public ContentPanel WarningContent
	{
		get { return warningContent; }
		set { warningContent = value; }
	}

	[SerializeField]
	private TextContent errorText;

	public TextContent ErrorText
	{
		get { return errorText; }
		set { errorText = value; }
	}

	[SerializeField]
	private FSMState off;

	/// <summary>
	/// Closes the dialog by moving the state machine to the configured off state, rather than by
	/// toggling content.
	/// </summary>
	public void HideConnectionPanel(){
		FSMService.Go(off);
	}

	[SerializeField] private GameObject spinner;

	public void ShowNotAvailableSpinner(bool active)
	{
		this.spinner.SetActive(active);
	}

	/// <summary>
	/// The error text defaults to empty, so a bare ShowError(false) also clears any old message.
	/// </summary>
	public void ShowError(bool active, string error = "")
	{
		ErrorContent.SetActive(active);
		ErrorText.Text.text = error;
	}

	/// <summary>
	/// Content is supplied by the base dialog class.
	/// </summary>
	public void Show(bool active)
	{
		Content.SetActive(active);
	}

	/// <summary>
	/// The close listener is attached after base initialization; errorCloseButton must be assigned
	/// in the editor.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();
		errorCloseButton.SetListener(OnClickDismiss);
	}
	private void OnClickDismiss()
	{
		ShowError(false);
		Show(false);
	}

    [SerializeField]
    private ButtonContent errorCloseButton;
}
