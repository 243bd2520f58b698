/*
 * Server reply holding player accounts, server time, the required client version, asset bundle
 * names and per-ad-network video ad values.
 */
using System;
using TrollsModel.Ads;
using System.Collections.Generic;
using Brimedor.Db;

public class AccountResponse : ServerResponse
{
    public List<DbPlayer> Accounts;
    public DateTime Time;
    public string RequiredClientVersion;
    public string[] AssetBundles;
    public Dictionary<AdNetwork, int> VideoAds;

    public string AssetBundlesForClientVersion { get; set; }
}
