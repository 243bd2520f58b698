/*
 * A debug panel that waits for game progress and rules to load, then shows or hides itself as
 * DebugSettings says and rebuilds its controls whenever the rules or the main state machine
 * change. The Playing, ArmySelection, Village, Campaign and static ChestSelect flags rebuild the
 * layout only when their value actually changes. OnStateChanged sets these flags and picks the tab
 * the debug popup opens on. In play the panel offers a win button, a dropdown to spawn enemy units
 * and inputs for level overrides. Listeners added in Start are removed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Brimedor.Campaign;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug
{
	public class DebugButtonPanel : UGUIComponentPanel<DebugButtonPanel>
	{

		private const string VikingNamePrefix = "Viking";
		[SerializeField]
		private GameObject fps;
		[SerializeField]
		private GameObject server;
		[SerializeField]
		private FSMDesc mainFSM;
		[SerializeField]
		private FSMState playFSM;
		[SerializeField]
		private GameObject content;
		[SerializeField]
		private int debugSpawnY = 2;

		private List<string> templateNames;
		private bool playing;
		private Dropdown vikingDropdown;

		/// <summary>
		/// Passed to DebugPopup.Toggle by the debug button and set in OnStateChanged.
		/// </summary>
		private DebugPopup.TabIndex tabOverride;

		public bool Playing
		{
			get
			{
				return playing;
			}

			set
			{
				if (value != playing)
				{
					playing = value;
					UpdateLayout();
				}
			}
		}

		private bool armySelection;

		public bool ArmySelection
		{
			get
			{
				return armySelection;
			}

			set
			{
				if (value != armySelection)
				{
					armySelection = value;
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Static, so it can be set before any panel exists; the setter rebuilds only when an
		/// instance is present.
		/// </summary>
		private static bool chestSelect;

		public static bool ChestSelect
		{
			get
			{
				return chestSelect;
			}

			set
			{
				if (value != chestSelect)
				{
					chestSelect = value;
					if (Singleton<DebugButtonPanel>.HasInstance())
					{
						Singleton<DebugButtonPanel>.Instance.UpdateLayout();
					}
				}
			}
		}

		private bool village;

		public bool Village
		{
			get
			{
				return village;
			}

			set
			{
				if (value != village)
				{
					village = value;
					UpdateLayout();
				}
			}
		}

		private bool campaign;

		public bool Campaign
		{
			get
			{
				return campaign;
			}

			set
			{
				if (value != campaign)
				{
					campaign = value;
					UpdateLayout();
				}
			}
		}

		private void OnRulesChanged()
		{
			UpdateLayout();
		}

		[UsedImplicitly]
		public IEnumerator Start()
		{
			// Both loads must finish before the layout can be built, because UpdateLayout reads
			// Rules.Units and listeners are registered only after this point.
			while (!GameProgress.IsLoaded)
			{
				yield return null;
			}
			while (!Rules.IsLoaded)
			{
				yield return null;
			}
			if (Singleton<DebugSettings>.Instance.DebugButtons)
			{
				Show();
			}
			else
			{
				Hide();
			}
			Rules.AddRulesChangedListener(OnRulesChanged, true);
			FSMService.AddStateChangedListener(OnStateChanged, mainFSM);
		}

		protected override void OnDestroy()
		{
			Rules.DeregisterRulesChangedListener(OnRulesChanged);
			FSMService.RemoveStateChangedListener(OnStateChanged);
			base.OnDestroy();
		}

		/// <summary>
		/// Looks up both unit rules by name and lets UnitService.Sort decide their order.
		/// </summary>
		private int SortRules(string a, string b)
		{
			var aRule = UnitService.GetRule(a);
			var bRule = UnitService.GetRule(b);
			return UnitService.Sort(aRule, bRule);
		}

		private void UpdateLayout()
		{
			// Every call clears the old controls and rebuilds them all; the order of the Add calls
			// below is the display order.
			DestroyItems();
			AddButton(string.Empty, "Debug (F1)", () => Singleton<DebugPopup>.Instance.Toggle(tabOverride), true);
			AddButton("Instability", SwitchStablity);
			if (Playing)
			{
				AddButton(string.Empty, "WIN", () => DebugLibrary.CompleteCurrentLevel(100), true);

				// Lists only Enemy-side units whose names start with the prefix, then strips it
				// for display, e.g. "VikingArcher" shows as "Archer".
				templateNames = Rules.Units.Values.Where(rule => rule.Side == UnitSide.Enemy && rule.Name.StartsWith(VikingNamePrefix)).Select(rule => rule.Name).ToList();
				for (var i = 0; i < templateNames.Count; i++)
				{
					var name = templateNames[i];
					templateNames[i] = name.Remove(0, VikingNamePrefix.Length);
				}
				templateNames.Sort();
				// The placeholder at index 0 shifts every real entry up by one, and CreateViking
				// treats index 0 as "nothing chosen".
				templateNames.Insert(0, "Add Viking");
				vikingDropdown = AddDropdown(null, templateNames, CreateViking, templateNames[0]);
				// Both inputs open with the current override values from DebugSettings.
				AddInput("Viking lvl", OnVikingLevelChanged, Singleton<DebugSettings>.Instance.OverrideVikingLevel.ToString(), true);
				AddInput("Troll lvl", OnTrollLevelChanged, Singleton<DebugSettings>.Instance.OverrideTrollLevel.ToString(), true);
			}
			if (ArmySelection)
			{
				AddButton(null, "Reset Selection", ClearArmySelection, true);
			}
			if (ChestSelect)
			{
				// Shows each key and value from the chest panel's debug data as a label.
				var d = Singleton<ChestSelectPanel>.Instance.Debug();
				foreach (string key in d.Keys)
				{
					AddLabel(key, d[key]);
				}
			}
			if (Campaign)
			{
				Singleton<DebugCampaignOverlay>.Instance.AddButtons(this);
			}
		}

		public void AddButton(string key, UnityEngine.Events.UnityAction select)
		{
			AddButton(null, key, select, true);
		}

		private void OnVikingLevelChanged(string vikingLevel)
		{
			try
			{
				// Text that is not a number makes int.Parse throw, and the catch keeps the
				// previous override: "abc" changes nothing, while "5" sets 5.
				int overrideVikingLevel = int.Parse(vikingLevel);
				Singleton<DebugSettings>.Instance.OverrideVikingLevel = overrideVikingLevel;
			}
			catch (System.Exception)
			{
				// Intentionally left blank
			}
		}

		private void OnTrollLevelChanged(string trollLevel)
		{
			try
			{
				int overrideVikingLevel = int.Parse(trollLevel);
				Singleton<DebugSettings>.Instance.OverrideTrollLevel = overrideVikingLevel;
			}
			catch (System.Exception)
			{
				// Intentionally left blank 
			}
		}

		private void ClearArmySelection()
		{
			Army.ArmyService.DebugReset();
		}

		private void SwitchStablity()
		{
			// Flips between 0 and 1; any nonzero value, such as 0.5, becomes 0.
			Singleton<DebugSettings>.Instance.ServerInstability = Singleton<DebugSettings>.Instance.ServerInstability == 0f ? 1 : 0f;
		}

		private void CreateViking(int index)
		{
			if (index != 0)
			{
				// Adds the stripped prefix back, so the entry "Archer" is looked up as
				// "VikingArcher".
				var name = VikingNamePrefix + templateNames[index];
				var rule = Rules.Units.TryGetValue(name);
				if (rule == null)
				{
					Log.ErrorNullRef("Debug", name, this);
					return;
				}
				int xPos = 0;
				int yPos = 0;
				// The row is a random float between yMin + 1 and yMax, rounded down: yMin 0 and
				// yMax 5 give rows 1 to 4, and 5 only if the value lands exactly on the top.
				PausableSingleton<Stage>.Instance.AddViking(rule, Mathf.FloorToInt(Random.Range(PausableSingleton<Stage>.Instance.GameField.yMin + 1f, PausableSingleton<Stage>.Instance.GameField.yMax)), xPos, yPos);
				// Resets the dropdown to the placeholder so the same unit can be picked again; any
				// callback this fires has index 0 and returns at once.
				vikingDropdown.value = 0;
			}
		}

		private void OnStateChanged(FSMDesc fsm, StateDesc toState)
		{
			// Playing follows the machine that owns playFSM even when that is not the main FSM;
			// the flags below react only to the main FSM.
			if (fsm == playFSM.FSM)
			{
				Playing = playFSM.Is(fsm, toState);
			}
			if (fsm != mainFSM)
			{
				return;
			}
			// The Village state opens the popup on its Village tab, the play state opens it on
			// Game, and any other state leaves the tab as it is.
			if (toState.Name == "Village")
			{
				tabOverride = DebugPopup.TabIndex.Village;
			}
			else if (toState == playFSM.State)
			{
				tabOverride = DebugPopup.TabIndex.Game;
			}
			else
			{
				tabOverride = DebugPopup.TabIndex.NoChange;
			}
			ArmySelection = toState.Name == "ArmySelection";
			Village = (toState.Name == "Village");
			Campaign = (toState.Name == "Campaign");
		}

		private void Show()
		{
			// Does nothing when content is not assigned; fps and server are switched together with
			// it.
			if (content != null)
			{
				content.SetActive(true);
				fps.SetActive(true);
				server.SetActive(true);
			}
		}

		private void Hide()
		{
			if (content != null)
			{
				content.SetActive(false);
				fps.SetActive(false);
				server.SetActive(false);
			}
		}

		public void Toggle()
		{
			if (content.activeSelf)
			{
				// Records the choice in DebugSettings.DebugButtons, the flag Start reads to decide
				// whether to show the panel.
				if (Singleton<DebugSettings>.HasInstance())
				{
					Singleton<DebugSettings>.Instance.DebugButtons = false;
				}
				Hide();
			}
			else
			{
				if (Singleton<DebugSettings>.HasInstance())
				{
					Singleton<DebugSettings>.Instance.DebugButtons = true;
				}
				Show();
			}
		}
	}
}
