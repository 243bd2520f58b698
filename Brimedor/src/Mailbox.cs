/*
 * Keeps a static, sorted list of Mail objects. CheckMailbox runs at most once per 15 minutes: it
 * reapplies the account's player-mail state to the current list, then queues a fetch whose
 * callback replaces the list, pairs each mail with its player state, sorts it and raises
 * MailboxChanged. ReadMail and CollectMailContent only send requests; local flags change when
 * UpdateFromDb or a later fetch supplies new state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Brimedor.Db;
using Db = Brimedor.Db;
using UnityEngine;

public class Mailbox : Singleton<Mailbox>
{
	private static readonly List<Mail> MailList = new List<Mail>();

	public static event Action MailboxChanged;

	private static DateTime NextRequestUtcTime { get; set; }

	public Mailbox()
	{
		// MinValue lets the first CheckMailbox run at once.
		NextRequestUtcTime = DateTime.MinValue;
	}

	public static List<Mail> Mails => MailList;

	public static int NotificationCount => MailList.Count((Mail mail) => !mail.Read || (!mail.Collected && mail.Collectable));

	public static void CheckMailbox()
	{
		if (!(Clock.UtcNow < NextRequestUtcTime))
		{
			// The next allowed time is set before the request, so a failed fetch still waits 15
			// minutes.
			NextRequestUtcTime = Clock.UtcNow.AddMinutes(15.0);
			if (LoginServer.LoggedIn)
			{
				UpdateFromDb(Singleton<LoginServer>.Instance.Account.Mailbox);
			}
			ServerRequestQueue.Add("Mail/Get", GetMailRequest.Default, delegate(string error, List<Db.DbMail> mails)
			{
				// On error or a null list the current mails are kept and no event is raised.
				if (string.IsNullOrEmpty(error) && mails != null)
				{
					MailList.Clear();
					foreach (Db.DbMail mail in mails)
					{
						string text = mail._id;
						DbPlayerMail playerMail = null;
						// A mail without an id is still listed, just without player state.
						if (string.IsNullOrEmpty(text))
						{
							Log.WarnNullRef("Mail", "Mail._id missing in received mail!");
						}
						else
						{
							playerMail = GetPlayerMail(text);
						}
						MailList.Add(new Mail(mail, playerMail));
					}
					MailList.Sort(MailComparator);
					if (Mailbox.MailboxChanged != null)
					{
						Mailbox.MailboxChanged();
					}
				}
			});
		}
	}

	private static int MailComparator(Mail l, Mail r)
	{
		// Newest first; equal creation times fall back to an ordinal id comparison so the order is
		// deterministic.
		int comparison = r.Created.CompareTo(l.Created);
		if (comparison == 0)
		{
			return string.Compare(l.MailId, r.MailId, StringComparison.Ordinal);
		}
		return comparison;
	}

	[CanBeNull]
	private static DbPlayerMail GetPlayerMail([NotNull] string mailId)
	{
		if (mailId == null)
		{
			throw new ArgumentNullException("mailId");
		}
		if (!LoginServer.LoggedIn)
		{
			return null;
		}
		return Singleton<LoginServer>.Instance.Account.Mailbox.FirstOrDefault((DbPlayerMail playerMail) => playerMail._id == mailId);
	}

	public static void UpdateFromDb(IEnumerable<DbPlayerMail> mails)
	{
		foreach (DbPlayerMail mail in mails)
		{
			// Player entries whose mail is not in the current list are ignored.
			Mail mail2 = Get(mail._id);
			if (mail2 != null)
			{
				mail2.DbPlayerMail = mail;
			}
		}
	}

	[CanBeNull]
	public static Mail Get(string mailId)
	{
		return MailList.FirstOrDefault((Mail mail) => mail.MailId == mailId);
	}

	public static void ReadMail(string mailId, Action<PlayerResponse> callback = null)
	{
		MailRequest message = new MailRequest(mailId);
		LoginServer.Execute("Mail/Read", message, callback);
	}

	public static void CollectMailContent(string mailId, Action<PlayerResponse> callback = null)
	{
		MailRequest message = new MailRequest(mailId);
		LoginServer.Execute("Mail/Collect", message, callback);
	}
}
