/*
 * Scrolls the village view sideways to show a selected entity, and routes taps on village entities
 * to a scene or action. Initialize subscribes to VillageEntityPanel. A selection change runs a
 * coroutine that deselects the old entity, then scrolls to, selects and announces the new one. A
 * click picks one action by entity type. The scroll coroutines share the stopScrolling and
 * isScrolling flags: a drag stops a running scroll, and Update keeps the ScrollRect off while a
 * scroll runs.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using Brimedor.Tutorial;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
	public class VillageCameraPanel : Singleton<VillageCameraPanel>
	{
		[SerializeField] private float scrollTime = 0.5f;
		[SerializeField] private ScrollRect scrollRect;
		[SerializeField] private RectTransform contentPanel;
		[SerializeField]
		private AnimationCurve scrollTween;

		/// <summary>
		/// Static, so every instance shares it; HideCurrent deselects whatever ShowCurrent stored
		/// last.
		/// </summary>
		private static VillageEntity selectedEntity;

		private bool stopScrolling;
		private bool isScrolling;

		public Action<VillageEntity> EntityScrolledTo;

		protected override void Initialize()
		{
			Singleton<VillageEntityPanel>.Instance.AddSelectionChanged(OnBuildingSelectionChanged);
			Singleton<VillageEntityPanel>.Instance.AddEntityClicked(OnEntityClicked);
		}

		public void OnBuildingSelectionChanged(VillageEntity deselected, VillageEntity selected)
		{
			StartCoroutine(HideAndShow(deselected, selected));
		}

		/// <summary>
		/// The hide coroutine finishes before the show coroutine starts, so the old entity is
		/// deselected before the new one is selected.
		/// </summary>
		private IEnumerator HideAndShow(VillageEntity deselected, VillageEntity selected)
		{
			if (deselected != null)
			{
				yield return StartCoroutine(HideCurrent());
			}
			yield return StartCoroutine(ShowCurrent(selected));
		}

		[UsedImplicitly]
		public void OnDrag(Vector2 position)
		{
			StopScrolling();
		}

		public void StopScrolling()
		{
			stopScrolling = true;
		}

		/// <summary>
		/// Clamps the target so the view never goes past either edge of the content; the visible
		/// width is the aspect ratio times the content height. Example: height 1000, aspect 1.6 and
		/// width 3000 give a half view of 800 and a half content of 1500, so x stays within [-700,
		/// 700]. An entity at x 1200 scrolls to anchored x -700.
		/// </summary>
		public IEnumerator ScrollTo(VillageEntity entity, Action<VillageEntity> doneScrolling = null)
		{
			float x = entity.transform.localPosition.x;

			float halfScreenWidth = (ScreenHelper.AspectRatio * this.contentPanel.rect.height) * 0.5f;
			float halfContentWidth = this.contentPanel.rect.width * 0.5f;

			float left = halfScreenWidth - halfContentWidth;
			float right = halfContentWidth - halfScreenWidth;

			x = Mathf.Clamp(x, left, right);

			Vector2 anchoredPosition = new Vector2(-x, contentPanel.anchoredPosition.y);

			stopScrolling = false;
			isScrolling = true;
			float time = 0;
			Vector2 from = contentPanel.anchoredPosition;
			// Eases from the start position along scrollTween over scrollTime. It stops early
			// within 1 unit of the target or once StopScrolling is called; doneScrolling runs in
			// both cases.
			while (time <= scrollTime)
			{
				if (Math.Abs(contentPanel.anchoredPosition.x - anchoredPosition.x) < 1f)
				{
					break;
				}

				if (stopScrolling)
				{
					break;
				}
				contentPanel.anchoredPosition = Vector2.Lerp(from, anchoredPosition, scrollTween.Evaluate(time/scrollTime));
				yield return null;
				time += Time.deltaTime;
			}

			isScrolling = false;

			if (doneScrolling != null)
			{
				doneScrolling(entity);
			}
		}

		/// <summary>
		/// The same clamped, eased scroll, to a raw x position and with no callback.
		/// </summary>
		public IEnumerator ScrollTo(float xPos)
		{
			float x = xPos;

			float halfScreenWidth = (ScreenHelper.AspectRatio * this.contentPanel.rect.height) * 0.5f;
			float halfContentWidth = this.contentPanel.rect.width * 0.5f;

			float left = halfScreenWidth - halfContentWidth;
			float right = halfContentWidth - halfScreenWidth;

			x = Mathf.Clamp(x, left, right);

			Vector2 anchoredPosition = new Vector2(-x, contentPanel.anchoredPosition.y);

			stopScrolling = false;
			isScrolling = true;
			float time = 0;
			Vector2 from = contentPanel.anchoredPosition;
			while (time <= scrollTime)
			{
				if (Math.Abs(contentPanel.anchoredPosition.x - anchoredPosition.x) < 1f)
				{
					break;
				}

				if (stopScrolling)
				{
					break;
				}
				contentPanel.anchoredPosition = Vector2.Lerp(from, anchoredPosition, scrollTween.Evaluate(time/scrollTime));
				yield return null;
				time += Time.deltaTime;
			}

			isScrolling = false;
		}

		private IEnumerator ShowCurrent(VillageEntity selected, Action<VillageEntity> doneScroll = null)
		{
			selectedEntity = selected;

			yield return null;

			// A null selection only clears the stored entity.
			bool show = selected != null;
			if (show)
			{
				yield return StartCoroutine(ScrollTo(selected, doneScroll));
				selected.Select();	
				if (EntityScrolledTo != null)
				{
					EntityScrolledTo(selected);
				}
			}
		}

		private void OnEntityClicked(VillageEntity clickedEntity)
		{
            // Settings.Select runs for every click, coming-soon entities included. After that the
            // first matching branch wins: a building with an upgrade goes to the first branch, and
            // is harvested only if it is a currency mine, whatever other flags it has.
            clickedEntity.Settings.Select();
			if (clickedEntity.ComingSoon)
			{
				OpenComingSoonBanner();
				return;
			}

            if (clickedEntity.IsBuilding && clickedEntity.Upgrade != null)
            {
                if (Singleton<Harvest>.Instance.IsCurrencyMine(clickedEntity.Upgrade))
                {
					clickedEntity.HarvestEntity();
                }
            }
				else if (clickedEntity.IsShop)
				{
						SceneService.LoadGemShop(Singleton<VillageOverlay>.Instance.VillageCamera, 0, null, null, "UI");
				}
				else if (clickedEntity.IsLeague)
				{
						SceneService.LoadLeague(
								Singleton<VillageOverlay>.Instance.VillageCamera, 
								SceneService.RootScene.Village, 
								null, 
								null, 
								true);
				}
		    else if (clickedEntity.IsChallenge)
		    {
		        SceneService.LoadChallenges(Singleton<VillageOverlay>.Instance.VillageCamera);
		    }
		    else if (clickedEntity.IsCampaign && clickedEntity.IsCampaignAvailable)
		    {
		        OpenCampaign(clickedEntity.CampaignRule);
		    }
        }

        private void OpenComingSoonBanner()
		{
			SceneService.LoadBannerPopup("VILLAGE_ENTITY_COMING_SOON");
		}

		/// <summary>
		/// Only the first chapter's requirement is checked. If its required upgrade exists and is
		/// below the needed level, a banner names the upgrade and level and nothing loads.
		/// </summary>
		private void OpenCampaign(CampaignRule campaignRule)
		{
		    //can only open first chapter
		    var chapterRule = campaignRule.Chapters[0];
		    if (chapterRule != null)
		    {
		        var requiredUpgradeName = chapterRule.RequiresUpgrade;
		        var requiredUpgradeLevel = chapterRule.RequiresUpgradeLevel;
		        var requiredUpgrade = Upgrades.Instance.Upgrade(requiredUpgradeName);
		        if (requiredUpgrade != null && requiredUpgrade.Level < requiredUpgradeLevel)
		        {
                    SceneService.LoadBannerPopup("CAMPAIGN_REQUIRE_BUILDING_X_AT_LEVEL_Y", 
                        -1f, null, null, Localization.Get(requiredUpgrade.NameLocalizationKey), requiredUpgradeLevel);
		            return;
		        }
		    }

            StartCoroutine(LoadCampaignChapter(chapterRule));
		}

	    /// <summary>
	    /// Fades out, loads the chapter with FinishCampaignTutorial as its callback, then fades
	    /// back in.
	    /// </summary>
	    IEnumerator LoadCampaignChapter(CampaignChapterRule chapterRule)
	    {
			yield return Singleton<FadeToBlack>.Instance.HideGame();
	        SceneService.LoadChapter(chapterRule, FinishCampaignTutorial);
			yield return Singleton<FadeToBlack>.Instance.ShowGame();
	    }

	    /// <summary>
	    /// Two separate ifs, not else-if, so the second check sees the tutorial state left after
	    /// the first may have finished a step.
	    /// </summary>
	    private void FinishCampaignTutorial()
	    {
	        if (Tutorials.IsCurrentTutorialActionId(LocationType.Village,
	            TrollsModel.TutorialRules.ActionId.OpenCampaign))
	        {
	            Tutorials.FinishCurrentTutorial();
	        }
	        if (Tutorials.IsCurrentTutorialActionId(LocationType.Village,
	            TrollsModel.TutorialRules.ActionId.TemporaryEnded))
	        {
	            Tutorials.FinishCurrentTutorial();
	        }
	    }

        private IEnumerator HideCurrent()
		{
            yield return null;

			if (selectedEntity != null)
			{
				selectedEntity.Deselect();
			}
		}

        [UsedImplicitly]
		public void Update()
		{
			// Turns user scrolling off while a coded scroll runs or a tutorial has forced an
			// object, so a drag cannot fight the tween.
			scrollRect.enabled = TutorialController.ForcedGameObject == null && !isScrolling;
		}
	}
}
