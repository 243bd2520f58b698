/*
 * Displays one gem slot. SetValue stores the on state, buyable state and background color, then
 * redraws: an off gem shows GemOff, and an on gem shows GemBuyable if buyable or GemOn otherwise.
 * Each redraw deactivates both effect objects, while the Play methods only activate one, so an
 * effect stays on until the next SetValue.
 */
using Brimedor.UI;
using UnityEngine;
using UnityEngine.UI;

public class GemHolder : MonoBehaviour {
	public MegaImage GemImage;
	public Image backgroundImage;
	public Sprite GemOff;
	public Sprite GemOn;
	public Sprite GemBuyable;
	public GameObject NormalUseFX;
	public GameObject BuyableUseFX;


	public bool IsOn { get; private set; }
	public bool IsBuyable { get; private set; }
	public Color BackgroundColor { get; private set; }
	
	public void SetValue(bool isOn, bool isBuyable, Color backgroundColor) {
		IsOn = isOn;
		IsBuyable = isBuyable;
		BackgroundColor = backgroundColor;
		UpdateDisplay();
	}

	private void UpdateDisplay() {
		NormalUseFX.SetActive(false);
		BuyableUseFX.SetActive(false);
		backgroundImage.color = BackgroundColor;
		if (IsOn) {
			GemImage.sprite = IsBuyable ? GemBuyable : GemOn;
		}
		else {
			GemImage.sprite = GemOff;
		}
		
	}

	public void PlayNormalUseFX() {
		NormalUseFX.SetActive(true);
	}

	public void PlayBuyableUseFX() {
		BuyableUseFX.SetActive(true);
	}
}
