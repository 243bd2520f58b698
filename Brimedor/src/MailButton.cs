/*
 * On click, opens the mail composer with the default localized subject and body.
 */
using UnityEngine;

public class MailButton : MonoBehaviour {

	void OnClick () 
	{
		string mailSubject = MailService.DefaultMailTitleLoc;
		string deviceInfo = MailService.DefaultMailBodyLoc;

		Singleton<MailService>.Instance.ShowComposer(mailSubject, deviceInfo);
	}
}
