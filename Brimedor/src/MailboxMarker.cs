/*
 * Keeps the mailbox badge in sync: enabling subscribes to MailboxChanged, requests a mailbox check
 * and refreshes at once; a count of zero hides the badge and clears its text.
 */
using Brimedor;
using UnityEngine;
using UnityEngine.UI;

public class MailboxMarker : MonoBehaviour
{
	public GameObject markerObject;
	public Text         inboxAmountText;

	private void OnEnable()
	{
		Mailbox.MailboxChanged += this.UpdateMarker;
		Mailbox.CheckMailbox();
		this.UpdateMarker();
	}

	private void OnDisable()
	{
		Mailbox.MailboxChanged -= this.UpdateMarker;
	}

	private void UpdateMarker()
	{
		int amount = Mailbox.NotificationCount;
		if (amount == 0)
		{
			this.markerObject.SetActive(false);
			this.inboxAmountText.text = string.Empty;
		}
		else
		{
			this.markerObject.SetActive(true);
			this.inboxAmountText.text = string.Empty + amount;
		}
	}
}
