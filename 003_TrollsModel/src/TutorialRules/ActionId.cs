namespace TrollsModel.TutorialRules
{
	/// <summary>
	/// Values are implicit ordinals; inserting or reordering any action changes the number of every
	/// action after it, which breaks tutorial data stored by number.
	/// </summary>
	public enum ActionId
	{
		Back,
		Close,
		Collect,
		CollectAchievement,
		CollectCurrency,
		CollectUpgrade,
		HurryUpgrade,
		Open,
		OpenAchievements,
		OpenCampaign,
		OpenInfo,
		OpenReminder,
		OpenShop,
		OpenSpells,
		OpenUltimates,
		OpenUnits,
		OpenUpgrades,
		OpenVillage,
		OpenLeague,
		PlayStage,
		Select,
		SelectUpgrade,
		SelectBuilding,
		SelectCampaign,
		SelectStage,
		Start,
		StartUpgrade,
		Guide,
		PlayMovie,
		OpenAccountName,
		EnterAccountName,
		SelectAnyCompletedUpgrade,
		AskForPush,
		CollectLocalPushDataUpgrade,
		SelectLocalPushDataUpgrade,
		AskForReview,
		SelectTroll,
		OpenVillageButton,
		StartWorldMap,
		StartChapter,
		StartCutscene,
		SelectChapter,
		ShowChapter
	}
}
