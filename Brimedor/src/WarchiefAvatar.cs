/*
 * Shows the player's warchief level, experience bar and chosen profile graphics. OnEnable hooks
 * SetValues to three static change events and calls it once, and OnDisable unhooks them. SetValues
 * reads the level and experience from Warchief and the icon, frame, banner and colour choices from
 * the ProfileDataSource singleton. The static helpers convert between experience and level using
 * the thresholds in Rules.Warchief.Levels.
 */
using System;
using System.Collections;
using Brimedor;
using Brimedor.Village.UI;
using UnityEngine;
using UnityEngine.UI;

	public class WarchiefAvatar : MonoBehaviour
	{
		[SerializeField]
		private Image warchiefIcon;
		[SerializeField]
		private Image warchiefIconBackground;
		[SerializeField]
		private Image warchiefFrame;
		[SerializeField]
		private TintMapImage warchiefBanner;
		[SerializeField]
		private Text playerLevel;
		[SerializeField]
		private Slider xpBar;

		/// <summary>
		/// Groups a banner sprite, its tint mask and a blend channel, which are the three values
		/// SetGraphicalValues copies onto the TintMapImage.
		/// </summary>
		[System.Serializable]
		public class WarchiefBanner
		{
			public Sprite sprite;
			public Sprite mask;
			public TintMapImage.BlendChannel colorChannel;
		}

		/// <summary>
		/// Works out the level from the given experience alone and shows it one higher than the
		/// table index. For example, with thresholds 0, 100 and 300, an experience of 150 gives
		/// level 1, shown as "2", and a bar of (150-100)/200 = 0.25.
		/// </summary>
		public void SetSliderValueOverride(int currentExperience) {
			int level = GetLevelFromXp(currentExperience);
			playerLevel.text = (level + 1).ToString();

			int previousLevelXp = GetRequiredExperience(level);
			// This is a float, so the division below keeps its fraction.
			float deltaLevelXp = GetRequiredExperience(level + 1) - previousLevelXp;
			xpBar.value = (currentExperience - previousLevelXp) / deltaLevelXp;
		}

		void OnEnable() {
			// Removing each handler before adding it keeps a single subscription, even if OnEnable
			// runs again.
			ProfileDataSource.WarchiefUpdated -= SetValues;
			ProfileDataSource.WarchiefUpdated += SetValues;
			LoginServer.PlayerNameChanged -= SetValues;
			LoginServer.PlayerNameChanged += SetValues;
			Warchief.ExperienceChanged -= SetValues;
			Warchief.ExperienceChanged += SetValues;

			SetValues();
		}

		void OnDisable() {
			ProfileDataSource.WarchiefUpdated -= SetValues;
			LoginServer.PlayerNameChanged -= SetValues;
			Warchief.ExperienceChanged -= SetValues;
		}

		public void SetValues()
		{
			SetLevelExperience();
			SetGraphicalValues();
		}

		public static int GetRequiredExperience(int level)
		{
			// Levels past the end of the table reuse the threshold of the last entry.
			int rulesLevel = Math.Min(level, Rules.Warchief.Levels.Length -1);
			return Rules.Warchief.Levels[rulesLevel].RequiredExperience;
		}

		/// <summary>
		/// Returns the index of the highest threshold that is not above xp. Experience below the
		/// second threshold gives 0, and experience at or beyond the last threshold gives the last
		/// index.
		/// </summary>
		public static int GetLevelFromXp(int xp)
		{
			for (int i = 0; i < Rules.Warchief.Levels.Length; i++)
			{
				if (Rules.Warchief.Levels[i].RequiredExperience > xp)
				{
					return Math.Max(0, i -1);
				}
			}
			return Rules.Warchief.Levels.Length -1;
		}

		private void SetLevelExperience()
		{
			int level = Warchief.WarchiefLevel;
			int xp = Warchief.WarchiefExperience;

			playerLevel.text = level.ToString();

			if (level < 1 || level >= Rules.Warchief.Levels.Length)
			{
				//this is probably the max level or outside the bounds of our rules.
				xpBar.value = 0;
				return;
			}

			// Here the level counts from 1, so the bar measures progress from threshold level-1 to
			// threshold level. For example, level 1 with thresholds 0 and 100 and an experience of
			// 50 gives 0.5.
			int previousLevelXp = GetRequiredExperience(level - 1);
			int deltaLevelXp = GetRequiredExperience(level) - previousLevelXp;

			// The cast to float is needed so the result is not an integer division, which would
			// give 0.
			xpBar.value = (float)(xp - previousLevelXp) / deltaLevelXp;
		}

		private IEnumerator ShowLevelUp(DbLevelUp levelUp)
		{
			var context = new XPReward.XPRewardContext(levelUp);
			var cameraRef = Camera.main;
			if (Singleton<GameOverlay>.Instance && Singleton<GameOverlay>.Instance.GameCamera)
			{
				cameraRef = Singleton<GameOverlay>.Instance.GameCamera;
			}

			// Waits one frame at a time until the level-collect panel no longer exists or is
			// closed.
			while (Singleton<WarchiefLevelCollectPanel>.HasInstance()
				&& Singleton<WarchiefLevelCollectPanel>.Instance.IsOpen)
			{
				yield return null;
			}
		}

		private void SetGraphicalValues()
		{
			// Without a profile data source, nothing is drawn and the previous graphics stay.
			ProfileDataSource dataSource = Singleton<ProfileDataSource>.Instance;
			if (dataSource == null)
			{
				return;
			}

			// Each element is updated only when its reference is assigned and its option list is
			// not empty. The selected index is used exactly as the data source holds it.
			if (warchiefIcon && dataSource.IconOptions.Length > 0)
			{
				warchiefIcon.sprite = dataSource.IconOptions[dataSource.IconIndex];
			}
			if (warchiefFrame && dataSource.FramOptions.Length > 0)
			{
				warchiefFrame.sprite = dataSource.FramOptions[dataSource.FrameIndex];
			}
			if (warchiefBanner && dataSource.BannerOptions.Length > 0)
			{
				// The sprite, tint map and blend channel all come from the same banner entry.
				warchiefBanner.sprite = dataSource.BannerOptions[dataSource.BannerIndex].sprite;
				warchiefBanner.TintMap = dataSource.BannerOptions[dataSource.BannerIndex].mask;
				warchiefBanner.blendChannel = dataSource.BannerOptions[dataSource.BannerIndex].colorChannel;
			}

			// The same colour choice tints both the banner and the icon background.
			if (warchiefBanner && dataSource.ColorOptions.Length > 0)
			{
				warchiefBanner.color = dataSource.ColorOptions[dataSource.ColorIndex];
			}

			if (warchiefIconBackground && dataSource.ColorOptions.Length > 0)
			{
				warchiefIconBackground.color = dataSource.ColorOptions[dataSource.ColorIndex];
			}
		}
	}
