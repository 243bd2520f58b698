/*
 * Campaign debug data: WinrateTextAsset parses a JSON text asset into stage results keyed by
 * integer and caches them, and WinrateAsset runs through its assets and keeps the last result that
 * parsed. DebugCampaignOverlay holds these lists, shows a "coming soon" marker for a chapter, and
 * in Select stores the chosen results before asking the campaign controller to redraw its current
 * campaign and chapter.
 */
using System.Collections.Generic;
using Brimedor.Campaign;
using Brimedor.Debug;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WinrateAsset
{
	[SerializeField]
	private int campaignId;
	[SerializeField]
	private List<WinrateTextAsset> textAssets;

	public int CampaignId
	{
		get
		{
			return campaignId;
		}

		set
		{
			campaignId = value;
		}
	}

	public List<WinrateTextAsset> TextAssets
	{
		get
		{
			return textAssets;
		}

		set
		{
			textAssets = value;
		}
	}

	public Dictionary<int, StageResult> Current;

	/// <summary>
	/// Current ends up as the result of the last asset in the list that parsed to non-null; if none
	/// did, Current keeps its earlier value.
	/// </summary>
	public void Process()
	{
		foreach (var winrateTextAsset in TextAssets)
		{
			var dict = winrateTextAsset.Process();
			if (dict != null)
			{
				Current = dict;
			}
		}
	}
}

[System.Serializable]
public class WinrateTextAsset
{
	[SerializeField]
	private TextAsset textAsset;

	public TextAsset TextAsset
	{
		get
		{
			return textAsset;
		}

		set
		{
			textAsset = value;
		}
	}

	private Dictionary<int, StageResult> processed;

	public Dictionary<int, StageResult> Process()
	{
		// Parses only once; later calls return the cached dictionary even if TextAsset changes
		// afterwards, and a missing asset yields null.
		if (TextAsset != null && processed == null)
		{
			processed = JsonConvert.DeserializeObject<Dictionary<int, StageResult>>(TextAsset.text);
		}
		return processed;
	}
}

public class DebugCampaignOverlay : Singleton<DebugCampaignOverlay>
{
	[SerializeField]
	private GameObject comingSoon;
	[SerializeField]
	private GameObject winratePrefab;
	[SerializeField]
	private GameObject starCountPrefab;
	[SerializeField]
	private List<WinrateAsset> winrate;

	private List<GameObject> winratePrefabs = new List<GameObject>();
	private List<GameObject> starCountPrefabs = new List<GameObject>();

	public GameObject ComingSoon
	{
		get
		{
			return comingSoon;
		}

		set
		{
			comingSoon = value;
		}
	}

	public GameObject WinratePrefab
	{
		get
		{
			return winratePrefab;
		}

		set
		{
			winratePrefab = value;
		}
	}

	public GameObject StarCountPrefab
	{
		get
		{
			return starCountPrefab;
		}

		set
		{
			starCountPrefab = value;
		}
	}

	public List<WinrateAsset> Winrate
	{
		get
		{
			return winrate;
		}

		set
		{
			winrate = value;
		}
	}


	protected override void Initialize()
	{
		base.Initialize();
	}

	public void UpdateChapter(TrollsModel.Rules.CampaignChapterRule chapterRule)
	{
		// A null chapter rule hides the marker.
		ComingSoon.SetActive(chapterRule != null && chapterRule.ComingSoon);
	}

	public void RemoveButtons()
	{
	}

	public void CreateButton(LevelButton button)
	{
	}

	public void AddButtons(DebugButtonPanel debugButtonPanel)
	{
	}

	private void Select(WinrateAsset campaignWinRate, WinrateTextAsset winrateTextAsset)
	{
		// Can store null when the text asset is missing; the redraw that follows uses the
		// controller's current rule and chapter.
		campaignWinRate.Current = winrateTextAsset.Process();

		Singleton<CampaignController>.Instance.UpdateLayout(Singleton<CampaignController>.Instance.CampaignRule, Singleton<CampaignController>.Instance.CampaignChapter);
	}
}
