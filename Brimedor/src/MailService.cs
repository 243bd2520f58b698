/*
 * Opens the Android email composer with an empty recipient and an HTML body, and supplies a
 * localized default title and body; IsAvailable always reports false.
 */
using Brimedor;
using Prime31;
using Polyglot;

public class MailService : Singleton<MailService>
{
	public bool IsAvailable
	{
		get
		{
			return false;
		}
	}

	public static string DefaultMailBodyLoc
	{
		get
		{
			return Localization.Get("Social.MailMessage");
		}
	}

	public static string DefaultMailTitleLoc
	{
		get
		{
			return Localization.Get("Social.MailMessage.Title");
		}
	}

	public void ShowComposer(string title, string body)
	{
		this.ShowAndroidComposer(title, body);
	}

	private void ShowAndroidComposer(string title, string body)
	{
		EtceteraAndroid.showEmailComposer(string.Empty, title, body, isHtml: true);
	}
}
