/*
 * Claims a promo code on the server and applies the reward. UnlockPromoCode sets IsBusy and starts
 * a REST request coroutine. The callback applies the response and raises Success, or raises Error,
 * then clears IsBusy so listeners can re-enable input.
 */
using System;
using TrollsModel;
using UnityEngine;

public class PromoCodeService : ServiceSingleton<PromoCodeService>
{
	[NonSerialized] bool isBusy;

	public bool IsBusy
	{
		get
		{
			return isBusy;
		}
		set
		{
			// Every assignment raises IsBusyChanged, even when the value is unchanged.
			isBusy = value;
			if (IsBusyChanged != null) IsBusyChanged(value);
		}
	}

	public event Action<bool> IsBusyChanged;

	public void UnlockPromoCode(string value)
	{
		IsBusy = true;
		StartCoroutine(RestTools.Get<PromoCodeResponse>("ClaimCode?Code=" + value, PromoCodeReceived));
	}

	void PromoCodeReceived(string error, PromoCodeResponse response)
	{
		// Success needs both an empty error and a response; a null response with no error raises
		// Error with that empty error.
		if (string.IsNullOrEmpty(error) && response != null)
		{
			Unlock(response);
			if (Success != null) Success(response);
		}
		else
		{
			if (Error != null) Error(error);
		}

		// Cleared after Success or Error are raised, so their handlers still see IsBusy true.
		IsBusy = false;
	}

    public event Action<string> Error;

    public event Action<PromoCodeResponse> Success;

    void Unlock(PromoCodeResponse response)
    {
        UnlockGold(response);
        UnlockStages(response);
    }

    public bool UnlockGold(PromoCodeResponse response)
    {
        // Only a positive amount is applied; the result tells whether gold was granted.
        if (response.Gold > 0)
        {
            GameProgress.Instance.Gold.UpdateValueAndApparentDelta(response.Gold, false);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool UnlockStages(PromoCodeResponse response)
    {
        Log.Error("PromoCode", "Not implemented.", this);
        return false;
    }
}
