// Stand-in for the game server's account paths: server list, login, social links, guests, name,
// warchief visuals, save game and mail.
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor.Db;
using Newtonsoft.Json.Linq;
using TrollsModel.Rules;

namespace GameServer
{
    public partial class Server
    {
        private void AddAccountPaths()
        {
            posts["Server/List"] = request => new List<string> { Url };
            posts["LoginPlayer"] = LoginPlayer;

            // A social id already linked to another account is not linked again: the reply names
            // both accounts, for the player to choose one.
            posts["ConnectSocialNetwork"] = request =>
            {
                var network = (string)request["SocialNetwork"];
                var id = (string)request["SocialNetworkId"];
                var linked = OtherAccounts.Where(other => Linked(other, network, id)).ToList();
                if (linked.Count == 0)
                {
                    Account.SocialIds[network] = id;
                }
                linked.Insert(0, Account);
                return new AccountResponse { Accounts = linked.Select(account => account.Player).ToList(), Time = Now(), RequiredClientVersion = RequiredClientVersion };
            };
            posts["DisconnectSocialNetwork"] = request =>
            {
                Account.SocialIds.Remove((string)request["SocialNetwork"]);
                return new ServerResponse();
            };

            posts["SetGuestPlayer"] = request =>
            {
                var guestId = Guid.NewGuid().ToString("N");
                Account.Guests[guestId] = (string)request["GuestName"];
                return new DbPlayer { _id = guestId, PlayerName = Account.Guests[guestId] };
            };
            posts["LoadGuestPlayer"] = request =>
            {
                var guestId = (string)request["GuestId"];
                if (Account == null || guestId == null || !Account.Guests.ContainsKey(guestId))
                {
                    throw new RequestError("Unknown guest " + guestId + ".");
                }
                return new DbPlayer { _id = guestId, PlayerName = Account.Guests[guestId] };
            };

            posts["RenameAccount"] = request =>
            {
                var player = Account.Player;
                var costs = Rules.Settings != null ? Rules.Settings.AccountRenameGemCosts : null;
                var cost = costs != null && costs.Length > 0 ? costs[Math.Min(player.AccountRenameCount, costs.Length - 1)] : 0;
                var name = (string)request["AccountName"];
                if (string.IsNullOrWhiteSpace(name))
                {
                    throw new RequestError("Empty account name.");
                }
                Account.Spend(Currency.Gems, cost);
                player.AccountName = name;
                player.PlayerName = name;
                player.AccountRenameCount++;
                return State();
            };

            posts["SetSaveGame"] = request =>
            {
                Account.Player.SaveGame = (string)request["SaveGame"];
                return new PlayerResponse();
            };

            posts["SetWarchiefVisuals"] = request =>
            {
                var visuals = Account.Player.WarchiefVisuals;
                var value = (int?)request["Value"] ?? 0;
                switch ((int?)request["What"] ?? 0)
                {
                    case 0: visuals.WarchiefIcon = value; break;
                    case 1: visuals.WarchiefFrame = value; break;
                    case 2: visuals.WarchiefBanner = value; break;
                    case 3: visuals.WarchiefColour = value; break;
                    default: throw new RequestError("Unknown warchief visual " + request["What"] + ".");
                }
                return new PlayerResponse();
            };

            posts["Mail/Get"] = request => Account.Mails.Where(mail => mail.ValidTo > Now()).ToList();
            posts["Mail/Read"] = request =>
            {
                PlayerMail((string)request["MailId"]).Read = true;
                return State();
            };
            posts["Mail/Collect"] = request =>
            {
                var mailId = (string)request["MailId"];
                var mail = Account.Mails.FirstOrDefault(m => m._id == mailId);
                var playerMail = PlayerMail(mailId);
                if (!mail.Collectable || playerMail.Collected)
                {
                    throw new RequestError("Mail " + mailId + " has nothing to collect.");
                }
                foreach (var currency in mail.Currencies ?? new List<DbMailCurrency>())
                {
                    Account.Gather(currency.Currency, currency.Amount);
                }
                playerMail.Read = true;
                playerMail.Collected = true;
                return State();
            };

            posts["LogPurchase"] = request =>
            {
                Console.WriteLine("Purchase logged: " + request.ToString(Newtonsoft.Json.Formatting.None));
                return new object();
            };
        }

        /// <summary>
        /// The server's other accounts (another device's, say), which a social id may name; a request
        /// naming one of them makes it the Account.
        /// </summary>
        public readonly List<Account> OtherAccounts = new List<Account>();

        /// <summary>
        /// The accounts of the player id and of the social ids the login names, the player id's first;
        /// a device naming none gets a new account.
        /// </summary>
        private AccountResponse LoginPlayer(JObject request)
        {
            var playerId = (string)request["PlayerId"];
            var known = new[] { Account }.Concat(OtherAccounts).Where(account => account != null && (playerId == account.Player._id
                || account.SocialIds.Any(link => Linked(account, link.Key, (string)request[link.Key + "Id"])))).OrderBy(account => account.Player._id != playerId).ToList();
            if (known.Count == 0)
            {
                if (Account != null)
                {
                    OtherAccounts.Add(Account);
                }
                Account = new Account(Rules, Now());
                known.Add(Account);
            }
            else if (!known.Contains(Account))
            {
                SelectAccount(known[0].Player._id);
            }
            Account.Player.Updated = Now();
            RefreshDailyGems();

            return new AccountResponse
            {
                Accounts = known.Select(account => account.Player).ToList(),
                Time = Now(),
                RequiredClientVersion = RequiredClientVersion,
                AssetBundles = new string[0],
                AssetBundlesForClientVersion = (string)request["ClientVersion"],
            };
        }

        private static bool Linked(Account account, string network, string id)
        {
            string linked;
            return !string.IsNullOrEmpty(id) && network != null && account.SocialIds.TryGetValue(network, out linked) && linked == id;
        }

        /// <summary>
        /// Makes another account of the server the one requests apply to; false if none has that id.
        /// </summary>
        private bool SelectAccount(string playerId)
        {
            var other = OtherAccounts.FirstOrDefault(account => account.Player._id == playerId);
            if (other == null)
            {
                return false;
            }
            OtherAccounts.Remove(other);
            if (Account != null)
            {
                OtherAccounts.Add(Account);
            }
            Account = other;
            return true;
        }

        private DbPlayerMail PlayerMail(string mailId)
        {
            if (mailId == null || !Account.Mails.Any(mail => mail._id == mailId && mail.ValidTo > Now()))
            {
                throw new RequestError("Unknown mail " + mailId + ".");
            }
            var playerMail = Account.Player.Mailbox.FirstOrDefault(m => m._id == mailId);
            if (playerMail == null)
            {
                playerMail = new DbPlayerMail { _id = mailId };
                Account.Player.Mailbox.Add(playerMail);
            }
            return playerMail;
        }
    }
}
