/*
 * Contract for an ad provider that reports support, availability and initialization, initializes,
 * and shows video ads for a location id.
 */
using TrollsModel.Ads;

public interface IAd
{
	bool Enabled { get; set; }
	AdNetwork AdNetwork { get; }
	bool IsSupported { get; }
	bool IsVideoAdsAvailable { get; }
	bool IsInitialized { get; }
	void Initialize();
	void ShowVideoAd(string locationId);
}
