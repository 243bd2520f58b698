/*
 * Shows or hides parts of the warchief menu according to village upgrade levels. OnEnable lays the
 * menu out at once and then re-runs the layout on every VillageRefreshed event until OnDisable
 * unhooks it.
 */
using Brimedor;
using UnityEngine;

public class WarchiefMenuPanel : MonoBehaviour
{


	public GameObject WarchiefBanner;
	public GameObject WarchiefName;
	public GameObject ButtonsPanel;
	public GameObject SettingsButton;
	public GameObject MailboxButton;
	public GameObject AchievementsButton;
	public GameObject ChestShopButton;
	public GameObject BarracksButton;
	public GameObject WizardTowerButton;


	void OnEnable()
	{
		UpdateLayout();

		VillageController.VillageRefreshed += UpdateLayout;
	}

	void OnDisable()
	{
		VillageController.VillageRefreshed -= UpdateLayout;
	}

	public void UpdateLayout()
	{
		// The banner, name and buttons panel, and the barracks button, appear only from Barracks
		// level 1. The wizard tower button depends on WizardTower separately.
		ShowWarchiefMenuPanel(Singleton<Upgrades>.Instance.UpgradeLevel("Barracks") >= 1);
		BarracksButton.SetActive(Singleton<Upgrades>.Instance.UpgradeLevel("Barracks") >= 1);
		WizardTowerButton.SetActive(Singleton<Upgrades>.Instance.UpgradeLevel("WizardTower") >= 1);
	}

	private void ShowWarchiefMenuPanel(bool show)
	{
		WarchiefBanner.SetActive(show);
		WarchiefName.SetActive(show);
		ButtonsPanel.SetActive(show);
	}
}
