/*
 * Opens the SmsService composer with SmsService.DefaultSmsBodyLoc when OnClick runs.
 */
using UnityEngine;

public class SMSButton : MonoBehaviour {

    

    void OnClick()
    {
        string smsLoc = SmsService.DefaultSmsBodyLoc ;
        Singleton<SmsService>.Instance.ShowComposer(smsLoc);
    }
}
