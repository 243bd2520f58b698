/*
 * Shows a tier's localized name, icon and banner colors. The tier index falls into one of five
 * bands: 0 and below is wood, 1 to 3 bronze, 4 to 6 silver, 7 to 10 gold, and above 10 platinum.
 * For example, 7 gives gold because it is above 6 but not above 10. Every banner color defaults to
 * red unless set in the inspector.
 */
using UnityEngine;
using Polyglot;
using UnityEngine.UI;

public class LeagueTierDisplay : MonoBehaviour
{
    public int CurrentTier { get; set; }

    [Header("Tier Icon")]
    public Image TierIconImage;
    public Sprite WoodTierSprite, BronzeTierSprite, SilverTierSprite, GoldTierSprite, PlatinumTierSprite;

    [Header("Tier Banner")]
    public LocalizedText TierNameText;
    public Image BannerBackImage, BannerFrontImage;
    public Color WoodBannerColor = Color.red, BronzeBannerColor = Color.red, SilverBannerColor = Color.red, GoldBannerColor = Color.red, PlatinumBannerColor = Color.red;

    public void UpdateTierDisplay(int tierIndex)
    {
        // The name key follows the raw index; for example, tier 4 uses "LEAGUE_TIER_4".
        TierNameText.Key = "LEAGUE_TIER_" + tierIndex;

        if (tierIndex > 10) {
            TierIconImage.sprite = PlatinumTierSprite;
            BannerBackImage.color = PlatinumBannerColor;
            BannerFrontImage.color= PlatinumBannerColor;
        }
        else if (tierIndex > 6) {
            TierIconImage.sprite = GoldTierSprite;
            BannerBackImage.color = GoldBannerColor;
            BannerFrontImage.color = GoldBannerColor;
        }
        else if (tierIndex > 3) {
            TierIconImage.sprite = SilverTierSprite;
            BannerBackImage.color = SilverBannerColor;
            BannerFrontImage.color = SilverBannerColor;
        }
        else if (tierIndex > 0) {
            TierIconImage.sprite = BronzeTierSprite;
            BannerBackImage.color = BronzeBannerColor;
            BannerFrontImage.color = BronzeBannerColor;
        }
        else {
            TierIconImage.sprite = WoodTierSprite;
            BannerBackImage.color = WoodBannerColor;
            BannerFrontImage.color = WoodBannerColor;
        }
    }
}
