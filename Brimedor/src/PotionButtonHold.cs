/*
 * Consumes potions one at a time while the button is held, at a rising rate, and reports the total
 * to the item field on release. When the button is not interactable, a press instead shows a
 * banner whose text depends on whether any local amount remains.
 */
using Brimedor;
using Brimedor.Village;
using Brimedor.Village.UI;
using Polyglot;
using System.Collections;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.EventSystems;

public class PotionButtonHold : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
	[SerializeField]
	private ItemField itemField;

	private bool isPressed;

	private int amountConsumed;

	public void OnPointerDown(PointerEventData data)
	{
		if (this.itemField.ButtonInteractable)
		{
			this.amountConsumed = 0;
			this.isPressed = true;
			base.StopAllCoroutines();
			// Stopping earlier coroutines leaves only one consuming loop running if a new press
			// starts before the last loop ended.
			base.StartCoroutine(this.WhilePressed());
		}
		else
		{
			int bannerDuration = 3;
			if (this.itemField.LocalAmount > 0)
			{
				Upgrade upgrade = Singleton<Upgrades>.Instance.Upgrade(Singleton<PotionPouchPanel>.Instance.UpgradeRule);
				string maxedText = Localization.Get("POTIONPOUCH_MAXED_POPUP");
				maxedText = string.Format(maxedText, Localization.Get(upgrade.NameLocalizationKey));
				SceneService.LoadBannerPopup(maxedText, bannerDuration, null, null, new object[0]);
			}
			else
			{
				string emptyText = Localization.Get("POTIONPOUCH_EMPTY_POPUP");
				SceneService.LoadBannerPopup(emptyText, bannerDuration, null, null, new object[0]);
			}
		}
	}

	public void OnPointerUp(PointerEventData data)
	{
		if (this.isPressed)
		{
			this.isPressed = false;
			// Reports this press's count; the coroutine sees isPressed false at its next check and
			// ends.
			this.itemField.FinishConsumePotions(this.amountConsumed);
		}
	}

	private IEnumerator WhilePressed()
	{
		int xpRemaining = this.itemField.RequiredXPToMax();
		// The interval is 0.5 s plus 0.0025 s per Value point, capped at 5 s; for example, Value
		// 200 gives 1.0 s.
		float waitTimer = 0.5f + 0.0025f * this.itemField.Value;
		if (waitTimer > 5f)
		{
			waitTimer = 5f;
		}
		// The XP check runs before each increment, so the last potion can overshoot: with Value
		// 200 and 500 XP remaining, three potions are consumed, giving 600.
		while (this.isPressed && this.amountConsumed < this.itemField.Amount && this.itemField.Value * this.amountConsumed < xpRemaining)
		{
			this.amountConsumed++;
			this.itemField.ConsumePotions(waitTimer);
			yield return new WaitForSeconds(waitTimer);
			// The interval shrinks by 10% while it is above 0.1 s plus 0.001 s per Value point;
			// with Value 200 it goes 1.0, 0.9, 0.81 and so on, ending near 0.28 s, just under the
			// 0.3 s floor.
			if (waitTimer > 0.1f + (float)this.itemField.Value * 0.001f)
			{
				waitTimer -= 0.1f * waitTimer;
			}
		}
		yield break;
	}
}
