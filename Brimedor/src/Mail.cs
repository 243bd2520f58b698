/*
 * Wraps a server mail together with the player's per-mail state, which may be null and can be
 * swapped later through the write-only DbPlayerMail setter. Without player state the mail counts
 * as unread and uncollected. Both dates are converted to UTC once, in the constructor.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Db = Brimedor.Db;

public class Mail
{
	private readonly Db.DbMail dbMail;

	private Brimedor.Db.DbPlayerMail dbPlayerMail;

	public Mail([NotNull] Db.DbMail mail, Brimedor.Db.DbPlayerMail playerMail)
	{
		if (mail == null)
		{
			throw new ArgumentNullException("mail");
		}
		dbMail = mail;
		dbPlayerMail = playerMail;
		Created = dbMail.Created.ToUniversalTime();
		ValidTo = dbMail.ValidTo.ToUniversalTime();
	}

	public string MailId => dbMail._id;

	public bool Read
	{
		get
		{
			if (dbPlayerMail != null)
			{
				return dbPlayerMail.Read;
			}
			return false;
		}
	}

	public bool Collected
	{
		get
		{
			if (dbPlayerMail != null)
			{
				return dbPlayerMail.Collected;
			}
			return false;
		}
	}

	public string LocSubject => dbMail.Subject;

	public string LocBody => dbMail.Body;

	public List<Db.DbMailCurrency> Currencies => dbMail.Currencies;

	public DateTime Created { get; private set; }

	public DateTime ValidTo { get; private set; }

	public Brimedor.Db.DbPlayerMail DbPlayerMail
	{
		set
		{
			dbPlayerMail = value;
		}
	}

	/// <summary>
	/// Requires the mail to allow collection and the player not to have collected it yet.
	/// </summary>
	public bool Collectable => !Collected && dbMail.Collectable;
}
