/*
 * The player's mailbox dialog. Opening it subscribes to mailbox changes and requests a check, and
 * each change syncs one list entry per mail, reusing entries by MailId. Choosing an entry shows
 * its subject, body and any currency reward, and marks unread mail read. Reading or collecting
 * sends a request whose response runs the sync again. Closing unsubscribes and destroys all
 * entries.
 */
using Polyglot;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
	public class MailPanel : StateDialogSingleton<MailPanel>
	{
		[SerializeField]
		private GameObject MailEntryPrefab;
		[SerializeField]
		private Transform MailEntryList;
		[SerializeField]
		private Text MailSubject;
		[SerializeField]
		private Text MailBody;
		[SerializeField]
		private GameObject CollectedPanel;
		[SerializeField]
		private GameObject CollectPanel;
		[SerializeField]
		private Button CollectButton;
		[SerializeField]
		private Text MailGemAmount;
		[SerializeField]
		private GameObject NoMailLabel;


		private MailEntry currentDisplayedMail;
		private List<MailEntry> mailList = new List<MailEntry>();

		protected override void Open()
		{
			// The handler is subscribed before CheckMailbox so a change it raises reaches
			// UpdateMailbox; Close removes the same handler.
			Mailbox.MailboxChanged += UpdateMailbox;
			Mailbox.CheckMailbox();
			currentDisplayedMail = null;
			CollectedPanel.SetActive(false);
			base.Open();

			// The background shows the stack context for this state as a render texture; a context
			// of any other type leaves it null.
			var context = UIStack.Stack.GetContext(Scene.State);
			var capture = context as RenderTexture;
			DialogPanel.Background.texture = capture;

			UpdateMailbox();
		}

		protected override void Close()
		{
			Mailbox.MailboxChanged -= UpdateMailbox;
			base.Close();

			ClearMailList();
		}

		private void UpdateMailbox()
		{
			if (Mailbox.Mails.Count == 0)
			{
				MailSubject.text = " ";
				NoMailLabel.SetActive(true);
			}
			else
			{
				NoMailLabel.SetActive(false);
			}

			// A mail that already has an entry (matched by MailId) is refreshed and moved to the
			// top; any other mail gets a new entry placed at the top.
			foreach (Mail sourceMail in Mailbox.Mails)
			{
				bool known = false;
				foreach (MailEntry entry in mailList)
				{
					if (sourceMail.MailId == entry.Mail.MailId)
					{
						known = true;
						entry.UpdateEntryData(this, sourceMail);
						entry.transform.SetParent(MailEntryList);
						entry.transform.SetAsFirstSibling();
						break;
					}
				}

				if (known)
					continue;

				var transform = MailEntryList;

				MailEntry newEntry = Instantiate(MailEntryPrefab, transform).GetComponent<MailEntry>();
				newEntry.transform.SetAsFirstSibling();

				newEntry.UpdateEntryData(this, sourceMail);
				mailList.Add(newEntry);
			}

			if (currentDisplayedMail != null)
			{
				DisplayMail(currentDisplayedMail);
			}
			else if (mailList.Count > 0)
			{
				// With nothing selected, the last entry in mailList, which was added most
				// recently, is shown.
				DisplayMail(mailList[mailList.Count - 1]);
			}
			else
			{
				DisplayMail(null);
			}
		}

		public void DisplayMail(MailEntry mailEntry)
		{
			if (mailEntry == null)
			{
				MailSubject.text = string.Empty;
				MailBody.text = string.Empty;
				return;
			}

			// Only the displayed entry's button is disabled, so the previous one is enabled again
			// first.
			if (currentDisplayedMail != null)
			{ 
				currentDisplayedMail.SetButtonInteractable(true);
			}
			currentDisplayedMail = mailEntry;
			currentDisplayedMail.SetButtonInteractable(false);

			// Showing unread mail marks it read right away, and the response to that request syncs
			// the list again.
			if (!mailEntry.Mail.Read)
			{
				ReadCurrentMail();
			}

			MailSubject.text = mailEntry.Mail.LocSubject;
			MailBody.text = mailEntry.Mail.LocBody;
			if (mailEntry.Mail.Currencies != null && mailEntry.Mail.Currencies.Count > 0)
			{
				CollectedPanel.SetActive(true);
				if (!mailEntry.Mail.Collected)
				{
					CollectPanel.SetActive(true);
					CollectButton.interactable = true;
					// Only the first currency's amount is shown.
					MailGemAmount.text = string.Empty + mailEntry.Mail.Currencies[0].Amount;
				}
				else
				{
					CollectPanel.SetActive(false);
					CollectButton.interactable = true;
				}
			}
			else
			{
				CollectedPanel.SetActive(false);
			}
		}

		private void Update()
		{
			foreach (MailEntry entry in mailList)
			{
				// Every frame the displayed entry gets extra size 1 and all others get 0.
				entry.SetExtraSize(entry == currentDisplayedMail ? 1 : 0);
			}
		}

		private void ClearMailList()
		{
			MailEntryList.DestroyChildren();
			mailList.Clear();
		}

		public void CollectFromCurrentMail()
		{
			// This uses Unity's object truth test, so a destroyed entry also counts as missing.
			if (!currentDisplayedMail)
				return;

			// The button stays disabled until the collect response runs UpdateMailbox and
			// DisplayMail sets it again.
			CollectButton.interactable = false;
			currentDisplayedMail.CollectThis();

			var mail = currentDisplayedMail.Mail;
			UnityEngine.Debug.Log(RestTools.ToJson(mail));
			Mailbox.CollectMailContent(mail.MailId, (PlayerResponse response) => UpdateMailbox());
		}

		public void ReadCurrentMail()
		{
			currentDisplayedMail.ReadThis();
			Mailbox.ReadMail(currentDisplayedMail.Mail.MailId, (PlayerResponse response) => UpdateMailbox());
		}
	}
}
