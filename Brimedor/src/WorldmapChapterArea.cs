/*
 * Represents one campaign chapter on the world map. WorldMapPanel fills stars, maxStars,
 * isComplete and isNew, then calls SetAvailable(IsAvailable()). Availability depends on the
 * parents' isComplete, so every area must be counted first. The chapter rule and chapter are
 * looked up on first use and cached after that. A chapterID of -1 stands for the village, which
 * loads the village instead of a chapter.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Polyglot;
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;

public class WorldmapChapterArea : WorldmapArea
{
	const int VillageID = -1;

	[Header("Chapter Variables")]
	public string CampaignName;
	public int chapterID;

	public WorldmapChapterArea[] parents;
	public bool needsAllParents;

	public string[] requirements;

	public Text StarDisplay;
	public GameObject CompleteDisplay;
	public GameObject GoldenDisplay;

	[HideInInspector] public int stars;
	[HideInInspector] public int maxStars;
	[HideInInspector] public bool isComplete;
	[HideInInspector] public bool isNew;

	private CampaignChapterRule chapterRule;
	private Levels.Chapter chapter;

	/// <summary>
	/// The name is refreshed only once a chapter rule has been resolved and cached.
	/// </summary>
	public override void OnLocalize()
	{
		if (chapterRule != null)
		{
			if (nameDisplay != null) nameDisplay.text = ChapterName();
		}
	}

	/// <summary>
	/// Unavailable areas only switch content, and their texts and badges stay as they were.
	/// </summary>
	public override void SetAvailable(bool isAvailable)
	{
		base.SetAvailable(isAvailable);
		if (!isAvailable)
		{
			return;
		}

		if (nameDisplay != null) nameDisplay.text = ChapterName();
		if (StarDisplay != null) StarDisplay.text = stars + " / " + maxStars;
		if (CompleteDisplay != null) CompleteDisplay.SetActive(GetChapter().Complete);
		if (GoldenDisplay != null) GoldenDisplay.SetActive(GetChapter().Golden);
	}

	/// <summary>
	/// An area is available if it has no parents or already has stars. Otherwise it needs all its
	/// parents complete, or any one of them, depending on needsAllParents. For example, with one
	/// parent complete and one not, the area opens only when needsAllParents is false.
	/// </summary>
	public override bool IsAvailable()
	{
		if (parents == null || parents.Length <= 0)
		{
			return true;
		}
		else
		{
			if (stars > 0)
			{
				return true;
			}
            else
			{
				if (needsAllParents)
				{
					return parents.All(parent => parent.isComplete);
				}
				else
				{
					return parents.Any(parent => parent.isComplete);
				}
			}
		}
	}

	public bool IsNew()
	{
		// Any star means the area is not new. Otherwise it is new until the world map location
		// "WorldmapArea.<name>" is recorded as viewed.
		if (stars > 0) return false;
		return !Singleton<GameProgress>.Instance.IsLocationViewed(LocationType.WorldMap, "WorldmapArea." + gameObject.name);
	}

	public Levels.Chapter GetChapter()
	{
		if (chapter != null)
		{
			return chapter;
		}

		// A null result is not cached, so the lookup runs again on the next call.
		chapter = Levels.GetChapter(GetChapterRule());

		return chapter;
	}

	/// <summary>
	/// Only a successful match is cached. A missing campaign logs an error on every call.
	/// </summary>
	public CampaignChapterRule GetChapterRule()
	{
		if (chapterRule != null)
		{
			return chapterRule;
		}
		CampaignRule campaignRule = Rules.Campaigns.TryGetValue(CampaignName);
		if (campaignRule == null)
		{
			Log.Error("WorldMap", "Failed to find campaign named " + CampaignName + " in area " + this.name);
		}
		else
		{
			foreach (var rule in campaignRule.Chapters)
			{
				if (rule.Index == chapterID)
				{
					chapterRule = rule;
					return rule;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Falls back to "NULL" with an error log when a non-village area has no chapter rule.
	/// </summary>
	public string ChapterName()
	{
		if (chapterID != VillageID && GetChapterRule() != null)
		{
			return Localization.Get(GetChapterRule().NameLocalizationKey);
		}

		if (chapterID == VillageID)
		{
			return Localization.Get("VILLAGE");
		}

		Debug.LogError("ChapterRule is null. Maybe it hasn't been set yet.");
		return "NULL";
	}

	public override void OnClick()
	{
		base.OnClick();

		// Village areas load the village; others pass the resolved rule, which is null if it
		// cannot be found.
		if (chapterID == VillageID)
		{
			Singleton<WorldMapPanel>.Instance.LoadVillage();
		}
		else
		{
			Singleton<WorldMapPanel>.Instance.LoadCampaignChapter(GetChapterRule());
		}
	}
}
