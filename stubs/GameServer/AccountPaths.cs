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

            posts["ConnectSocialNetwork"] = request =>
            {
                Account.SocialIds[(string)request["SocialNetwork"]] = (string)request["SocialNetworkId"];
                return new AccountResponse { Accounts = new List<DbPlayer> { Account.Player }, Time = Now(), RequiredClientVersion = RequiredClientVersion };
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

        private AccountResponse LoginPlayer(JObject request)
        {
            var playerId = (string)request["PlayerId"];
            var known = Account != null && (playerId == Account.Player._id || Account.SocialIds.Any(link =>
                !string.IsNullOrEmpty(link.Value) && link.Value == (string)request[link.Key + "Id"]));
            if (!known)
            {
                Account = new Account(Rules, Now());
            }
            Account.Player.Updated = Now();
            RefreshDailyGems();

            return new AccountResponse
            {
                Accounts = new List<DbPlayer> { Account.Player },
                Time = Now(),
                RequiredClientVersion = RequiredClientVersion,
                AssetBundles = new string[0],
                AssetBundlesForClientVersion = (string)request["ClientVersion"],
            };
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
