// Stand-in for the game server's economy paths: currencies, upgrades, harvests, consumable items,
// daily gems, offers, store receipts and promo codes. Prices come from the rule files.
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
        private void AddEconomyPaths()
        {
            posts["Currencies/Spend"] = request =>
            {
                Account.Spend(Enum<Currency>(request, "Id"), (int?)request["Amount"] ?? 0);
                return State();
            };

            posts["Upgrades/Buy"] = LevelUp;
            posts["Upgrades/Collect"] = LevelUp;

            posts["Upgrades/Unlock"] = request =>
            {
                var upgrade = Account.Upgrade(Enum<UpgradeId>(request, "UpgradeId"));
                var rule = Rules.Upgrade(upgrade._id);
                if (upgrade.Level > 0 || rule.ComingSoon || rule.ShardsRequired == null || rule.ShardsRequired.Count == 0
                    || upgrade.Shards < rule.ShardsRequired[0])
                {
                    throw new RequestError(upgrade._id + " can't be unlocked.");
                }
                upgrade.Shards -= rule.ShardsRequired[0];
                upgrade.Stars = 1;
                upgrade.Level = 1;
                Account.AddShards(upgrade, 0);
                return State();
            };

            posts["Upgrades/Harvest"] = request =>
            {
                var ids = new List<UpgradeId>();
                var list = request["UpgradeIds"] as JArray;
                if (list != null)
                {
                    ids.AddRange(list.Select(id => (UpgradeId)(int)id));
                }
                else
                {
                    ids.Add(Enum<UpgradeId>(request, "UpgradeId"));
                }

                var reply = State();
                var mines = ids.Select(id => new { Upgrade = Account.Upgrade(id), Level = Rules.BuildingLevel(Rules.Upgrade(id), Account.Upgrade(id).Level) }).ToList();
                if (mines.Any(mine => mine.Level == null || mine.Level.Currency == Currency.None || mine.Level.CurrencyPerSecond <= 0))
                {
                    throw new RequestError("Only mines can be harvested.");
                }
                var now = Now();
                foreach (var mine in mines)
                {
                    var level = mine.Level;
                    var held = (int)Math.Min(level.CurrencyCapacity, Math.Floor(Math.Max(0, (now - mine.Upgrade.HarvestedAt).TotalSeconds) * level.CurrencyPerSecond));
                    var room = Math.Max(0, Account.Storage(level.Currency) - Account.Amount(level.Currency));
                    var taken = Math.Min(held, room);
                    Account.Gather(level.Currency, taken);
                    // What doesn't fit stays in the mine.
                    mine.Upgrade.HarvestedAt = now.AddSeconds(-(held - taken) / level.CurrencyPerSecond);
                    if (taken < held)
                    {
                        reply.Message = level.Currency == Currency.Gold ? PlayerResponseCode.GoldStorageFull : PlayerResponseCode.SupplyStorageFull;
                    }
                }
                return reply;
            };

            posts["ConsumableItems/Spend"] = request =>
            {
                var dbId = (int?)request["ConsumableItemId"] ?? 0;
                var amount = (int?)request["Amount"] ?? 0;
                var rule = Rules.ConsumableItems.Values.FirstOrDefault(item => item.DbId == dbId);
                var item = Account.Item(dbId);
                if (rule == null || amount <= 0 || item.Amount < amount)
                {
                    throw new RequestError("Not enough of item " + dbId + ".");
                }
                item.Spent += amount;
                if (rule.Type == ConsumableItemType.AddExperience)
                {
                    var upgrade = Account.Upgrade(Enum<UpgradeId>(request, "UpgradeId"));
                    upgrade.Experience += rule.ExperienceAmount * amount;
                    Account.LevelUpFromExperience(upgrade);
                }
                return State();
            };

            posts["Daily/CollectGems"] = request =>
            {
                var daily = Account.Player.DailyGems;
                if (!daily.Collectable)
                {
                    throw new RequestError("No daily gems to collect.");
                }
                Account.Gather(Currency.Gems, daily.Amount);
                daily.Collectable = false;
                return State();
            };

            posts["Offers/Find"] = request =>
            {
                var location = (string)request["Location"];
                var minimumGems = (int?)request["MinimumGems"] ?? 0;
                return Offers.Where(offer => offer.Location == location && (offer.Content == null || offer.Content.TotalGemValue >= minimumGems)).ToList();
            };

            posts["Offers/Purchase"] = request =>
            {
                var id = (string)request["Id"];
                var offer = Offers.FirstOrDefault(o => o._id == id);
                if (offer == null)
                {
                    throw new RequestError("Unknown offer " + id + ".");
                }
                if (offer.Premium)
                {
                    throw new RequestError("Offer " + id + " is sold by the store; its receipt must be verified.");
                }
                var adWatched = (bool?)request["AdWatched"] ?? false;
                if (adWatched && !offer.CanWatchAdForOffer)
                {
                    throw new RequestError("Offer " + id + " can't be had for an ad.");
                }
                if (!adWatched && offer.Currency == Currency.Gold)
                {
                    SpendGold(offer.Amount);
                }
                else if (!adWatched)
                {
                    Account.Spend(offer.Currency, offer.Amount);
                }
                Give(offer.Content);
                return State();
            };

            // Google's signature can't be checked here, so no receipt is ever taken as paid.
            posts["VerifyReceipt/Google"] = request =>
            {
                throw new RequestError("Receipt not verified.");
            };

            gets["ClaimCode"] = query =>
            {
                string code;
                TrollsModel.PromoCodeResponse promo;
                if (!query.TryGetValue("Code", out code) || code == null || !PromoCodes.TryGetValue(code, out promo))
                {
                    throw new RequestError("Unknown promo code.");
                }
                PromoCodes.Remove(code);
                return promo;
            };
        }

        /// <summary>
        /// Raises an upgrade one level for its next level's price; gold the player lacks is paid in
        /// gems, which marks the upgrade as hurried.
        /// </summary>
        private PlayerResponse LevelUp(JObject request)
        {
            var upgrade = Account.Upgrade(Enum<UpgradeId>(request, "UpgradeId"));
            var rule = Rules.Upgrade(upgrade._id);
            if (rule.Levels == null || upgrade.Level >= rule.Levels.Count)
            {
                throw new RequestError(upgrade._id + " is at its highest level.");
            }
            var next = rule.Levels[upgrade.Level];
            if (!Account.Meets(next) || upgrade.Experience < next.RequiresXP)
            {
                throw new RequestError(upgrade._id + " doesn't meet the next level's requirements.");
            }

            var reply = State();
            if (next.GemCost > 0)
            {
                Account.Spend(Currency.Gems, next.GemCost);
            }
            else if (SpendGold(next.GoldCost))
            {
                reply.Event = DbEvent.UpgradeHurried;
            }

            upgrade.Level++;
            Account.AddWarchiefExperience(next.WarchiefXP + Rules.Experience(ExperienceEventType.UpgradeCollected));
            AutoLevel(rule, upgrade.Level);
            return reply;
        }

        /// <summary>
        /// Spends gold; what the player lacks is paid in gems, as the missing-gold dialog offers
        /// before it lets the purchase go on. True when gems were paid.
        /// </summary>
        private bool SpendGold(int gold)
        {
            var missing = Math.Max(0, gold - Account.Amount(Currency.Gold));
            if (missing > 0)
            {
                Account.Spend(Currency.Gems, GoldToGems(missing));
            }
            Account.Spend(Currency.Gold, gold - missing);
            return missing > 0;
        }

        /// <summary>
        /// Upgrades that level by themselves follow the upgrade their levels require.
        /// </summary>
        private void AutoLevel(UpgradeRule raised, int level)
        {
            foreach (var rule in Rules.Upgrades.Values.Where(r => r.AutoLevel && r.Levels != null))
            {
                var upgrade = Account.Upgrade(rule.UpgradeId);
                for (var i = 0; i < rule.Levels.Count; i++)
                {
                    if (rule.Levels[i].RequiresUpgrade == raised.Name && rule.Levels[i].RequiresLevel <= level && upgrade.Level < i + 1)
                    {
                        upgrade.Level = i + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Gems for an amount of gold, along the rules' price limits.
        /// </summary>
        private int GoldToGems(int gold)
        {
            var limits = Rules.Settings != null && Rules.Settings.GoldConversion != null ? Rules.Settings.GoldConversion.PriceLimits : null;
            if (limits == null || limits.Count == 0)
            {
                throw new RequestError("No gold conversion in the rules.");
            }
            if (gold <= limits[0].Limit)
            {
                return limits[0].Price;
            }
            var upper = limits.FirstOrDefault(l => l.Limit >= gold) ?? limits[limits.Count - 1];
            var lower = limits[Math.Max(0, limits.IndexOf(upper) - 1)];
            return upper.Limit == lower.Limit ? upper.Price
                : lower.Price + (upper.Price - lower.Price) * (gold - lower.Limit) / (upper.Limit - lower.Limit);
        }

        private void Give(DbOfferContent content)
        {
            if (content == null)
            {
                return;
            }
            if (content.Amount > 0)
            {
                Account.Purchase(content.Currency, content.Amount);
            }
            foreach (var offered in content.Upgrades ?? new List<DbOfferUpgrade>())
            {
                var upgrade = Account.Upgrade((UpgradeId)offered._id);
                upgrade.Level = Math.Max(upgrade.Level, offered.Level);
            }
            if (content.DailyGemsDays > 0)
            {
                Account.DailyGemsDaysLeft += content.DailyGemsDays;
                Account.Player.DailyGems.Amount = content.DailyGemsAmount;
                RefreshDailyGems();
            }
        }

        /// <summary>
        /// A day's daily gems become collectable once a day while bought days remain.
        /// </summary>
        private void RefreshDailyGems()
        {
            var daily = Account.Player.DailyGems;
            if (!daily.Collectable && Account.DailyGemsDaysLeft > 0 && Now() >= Account.DailyGemsNextAt)
            {
                daily.Collectable = true;
                Account.DailyGemsDaysLeft--;
                Account.DailyGemsNextAt = Now().Date.AddDays(1);
            }
        }
    }
}
