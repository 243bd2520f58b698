/*
 * Fills a reward icon with a sprite, an amount text and an available or denied state. It can also
 * recolour the glow, shockwave and particle effects. SetValues applies the sprite and text,
 * optionally the effect colours, and finally availability. Any unassigned reference is skipped.
 * The exception is rewardImage, which SetAvailable uses without a check whenever GreyOutIfDenied
 * is set.
 */
using Brimedor.UI;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class RewardIconDisplay : MonoBehaviour {

	public MegaImage rewardImage;

	public Text rewardTextAmount;

	public GameObject Denied;
	public bool GreyOutIfDenied;
	public Image Glow1;
	public Image Glow2;
	public Image Glow3;
	public Image Glow4;

	public ParticleSystem ParticleSys;

	public Image ShockWave;

	public void SetValues(Sprite sprite, string text, bool denied, bool overrideFXColors, Color fxBaseColor) {
		if (rewardImage != null) {
			rewardImage.sprite = sprite;
		}
		if (rewardTextAmount != null) {
			rewardTextAmount.text = text;
		}
		if(overrideFXColors){
			SetFXColors(fxBaseColor);
		}
		// Availability is applied last, so the grey-out acts on the sprite that was just assigned.
		SetAvailable(!denied);
	}

	public void SetAvailable(bool isAvailable){
		if(Denied != null){
			Denied.SetActive(!isAvailable);
		}
		if(GreyOutIfDenied){
			// A denied icon is darkened and fully desaturated, while an available one has both
			// settings reset to 0. Its Update is then called directly.
			rewardImage.Overbright = isAvailable ? 0 : -0.7f;
			rewardImage.DeColor = isAvailable ? 0 : 1;
			rewardImage.Update();
		}
	}

	/// <summary>
	/// Sets the FX (Glow & Particle Colors)
	/// </summary>
	/// <param name="baseColor">Base color.</param>
	public void SetFXColors(Color baseColor){
		if(Glow1 != null)
			Glow1.color = baseColor;
		
		// Each later glow adds 0.1 more white, alpha included; for example, base (0.5, 0.2, 0.2,
		// 1) gives Glow2 (0.6, 0.3, 0.3, 1.1) and Glow4 (0.8, 0.5, 0.5, 1.3).
		if(Glow2 != null)
			Glow2.color = baseColor + Color.white * 0.1f;

		if(Glow3 != null)
			Glow3.color = baseColor + Color.white * 0.2f;

		if(Glow4 != null)
			Glow4.color = baseColor + Color.white * 0.3f;

		if(ShockWave != null)
			ShockWave.color = baseColor + Color.white * 0.3f;

		if(ParticleSys != null){
			// The main module is a struct, but setting a property on this local copy still changes
			// the particle system.
			var settings = ParticleSys.main;
			settings.startColor = baseColor + Color.white * 0.3f;
		}
	}
}
