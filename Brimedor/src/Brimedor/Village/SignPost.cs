using UnityEngine;

namespace Brimedor.Village {
	/// <summary>
	/// The sign over a village building telling that it can be built or upgraded, highlighted
	/// while the gold for it is there.
	/// </summary>
	public class SignPost : MonoBehaviour {
		[SerializeField] private GameObject upgradeSign;
		[SerializeField] private GameObject constructionSign;
		[SerializeField] private GameObject highlight;

		public void ShowUpgradeSign() {
			upgradeSign.SetActive(true);
			constructionSign.SetActive(false);
		}

		public void ShowConstructionSign() {
			upgradeSign.SetActive(false);
			constructionSign.SetActive(true);
		}

		public void ShowHighlight(bool show) {
			highlight.SetActive(show);
		}

		public void HideAll() {
			upgradeSign.SetActive(false);
			constructionSign.SetActive(false);
			highlight.SetActive(false);
		}
	}
}
