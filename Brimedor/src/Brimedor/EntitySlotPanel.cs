/*
 * Builds one pooled slot button per upgrade rule of the configured entity type each time the panel
 * is enabled. It turns the buttons' click, press and release callbacks into the panel's
 * EntityClicked, EntityPressed and EntityReleased events, each carrying the button's rule. A click
 * selects a button only when its card is usable, not recharging and affordable. A press selects a
 * button and arms a release, and only a release on that same button fires EntityReleased and
 * clears the selection. The trailing Feedback component opens a mail draft prefilled with version,
 * account, device and operating system details.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Brimedor.Army;

using TrollsModel.Rules;

using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////////////
// Brimedor

namespace Brimedor
{
public class EntitySlotPanel : BehaviourExt
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Events

	public Action<UpgradeRule> EntityClicked;
	public Action<UpgradeRule> EntityPressed;
	public Action<UpgradeRule> EntityReleased;

	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Fields

	[SerializeField]
	private StateMachine.FSMDesc gridFSM;

	[SerializeField]
	private GameObject       buttonPrefab;

	[SerializeField]
	private Transform        buttonContent;

	[SerializeField]
	private UpgradeType      entityType;

	/// <summary>
	/// Set by a press and cleared only by the matching release, so a release without a prior press
	/// on this panel is ignored.
	/// </summary>
	private bool             isWaitingForRelease = false;
	private SlotButton       selectedButton;
	/// <summary>
	/// Ordered as CreateButtonSlots adds them, from the highest slot index down; entries that
	/// DestroyButtonSlots finds null stay in the list.
	/// </summary>
	private List<SlotButton> slotButtons = new List<SlotButton>();

	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Properties & indexers

	public UpgradeRule SelectedEntityRule => selectedButton != null ? selectedButton.Rule : null;

	public SlotButton SelectedButton
	{
		get { return selectedButton; }
		set { selectedButton = value; }
	}

	public List<SlotButton> SlotButtons { get { return slotButtons; } }

	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Methods

	[UsedImplicitly]
	public void OnEnable()
	{
		// Old buttons go back to the pool before new ones are made, so re-enabling never doubles
		// the list, and the rules are read from ArmyService again on every enable.
		DestroyButtonSlots();
		CreateButtonSlots();
	}

	private void DestroyButtonSlots()
	{
	    // Walks backwards so RemoveAt does not shift entries still to be visited.
	    for( int buttonIndex = slotButtons.Count - 1; buttonIndex >= 0; buttonIndex-- )
	    {
            SlotButton buttonSpot = slotButtons[ buttonIndex ];
            if ( buttonSpot == null ) { Log.ErrorNullRef( "SlotButtonPanel", "slotButtons[" + buttonIndex + "]", this ); continue; }

            GameObject buttonSpotObject = buttonSpot.GameObject;
            if ( buttonSpotObject == null ) { Log.ErrorNullRef( "SlotButtonPanel", "slotButtons[" + buttonIndex + "].GameObject", this ); continue; }

            PoolService.Put( buttonPrefab, buttonSpotObject );
	        slotButtons.RemoveAt( buttonIndex );
	    }
	}

    private void CreateButtonSlots()
    {
       // Slots run from maxArmySize - 1 down to 0, and an index with no rule gets no button; with
       // a size of 3 and no rule at index 1, buttons are made for 2 and then 0. A size of 0 makes
       // none.
       int maxArmySize = ArmyService.GetMaxArmySize(entityType);
        for( int index = maxArmySize - 1; index >= 0; index-- )
        {
            UpgradeRule buttonContentRule = ArmyService.FindUpgradeRule(entityType, index);
            if (buttonContentRule == null) continue;

            var slotButton = PoolService.Get<SlotButton>( buttonPrefab, buttonContent);
            // Every field, including the callbacks and the rule, is set before Initialize is
            // called on the button.
            slotButton.Panel          = this;
            slotButton.Index          = index;
            slotButton.ClickEvent     = OnSlotButtonClick;
            slotButton.PressEvent     = OnSlotButtonPressed;
            slotButton.ReleaseEvent   = OnSlotButtonReleased;
            slotButton.ArmySelection  = false;
            slotButton.Rule           = buttonContentRule;
            slotButton.Initialize();

            slotButtons.Add(slotButton);
        }
    }

	[UsedImplicitly]
	public void OnDisable()
	{
		// Clears only the selection when the panel is hidden; isWaitingForRelease keeps its value.
		SelectedButton = null;
	}

	private void OnSlotButtonClick( SlotButton button )
	{
		// Callbacks from a button can arrive while the panel is disabled or inactive; they are
		// dropped here.
		if ( !enabled || !gameObject.activeInHierarchy ) return;
		OnSlotButtonCardClick( button );
	}

	private void OnSlotButtonCardClick( SlotButton button )
	{
		// Recharging or unusable cards do nothing; unaffordable Unit cards open the gem shop
		// with the card's cost instead.
		if ( !button.CanBeUsed() ) return;
		if ( button.IsRecharging ) return;

		// Only Unit cards lead to the gem shop, which is asked for the rule's cost; any other
		// unaffordable card is ignored.
		if ( !button.CanAffordCard )
		{
			if (button.UpgradeType == UpgradeType.Unit)
			{
				SceneService.LoadGemShop( VillageOverlay.Instance.VillageCamera , PlayerEntityService.GetCost(button.Rule), null, null, "UI" );
			}
			return;
		}

		// The selection is kept even when no listener is attached or the button's name is missing.
		SelectedButton = button;

		if ( EntityClicked != null)
		{
		    if ( button.EntityName != null ) EntityClicked(button.Rule);
		    else Log.ErrorNullRef("SlotButtonPanel", "SelectedButton.Card", this );
		}
	}

	private void OnSlotButtonPressed( SlotButton button )
	{
		if ( !enabled || !gameObject.activeInHierarchy || button.EntityName == null ) return;
		// Buttons flagged ArmySelection never start a press; the ones this panel creates have it
		// set to false.
		if ( button.ArmySelection ) return;

		isWaitingForRelease = true;
		SelectedButton      = button;

		if ( EntityPressed != null) EntityPressed( button.Rule );
	}

	private void OnSlotButtonReleased( SlotButton button )
	{
		if ( !enabled || !gameObject.activeInHierarchy  || button.EntityName == null  ) return;

		// A release on a different button than the one pressed leaves isWaitingForRelease set
		// until the next press replaces the selection.
		if ( button.ArmySelection ||
				SelectedButton != button  ||
				!isWaitingForRelease )
		{
			return;
		}

		isWaitingForRelease = false;
		SelectedButton      = null;

		if ( EntityReleased != null) EntityReleased( button.Rule );
	}

	///////////////////////////////////////////////////////////////////////////////////////////////

	public SlotButton FindSlotButton(string entityName)
	{
	    // Matches on the rule's UpgradedEntityName, not on the button's EntityName.
	    return slotButtons.FindFirstOrDefault(button => FindButton( button, entityName ));
	}

    private bool FindButton(SlotButton arg1, string entityName)
    {
        return arg1.Rule.UpgradedEntityName == entityName;
    }

	///////////////////////////////////////////////////////////////////////////////////////////////
}
}

public class Feedback : MonoBehaviour
{
	/// <summary>
	/// Hands a mailto URL to the platform's mail handler rather than sending anything itself.
	/// </summary>
	public void OnClick()
	{
		var emailaddress = "contact@feedback.example";
		var subject = "Trolls vs Vikings 2 Feedback";
		var tiptapstring = "Version: " + Application.version + "\n"
		                   + "AccountID: " + Brimedor.Village.UI.ProfileDataSource.AccountId + "\n"
		                   + "Device: " + SystemInfo.deviceModel + "\n"
		                   + "Operating System: " + SystemInfo.operatingSystem
		                   + "\n\n Please add your feedback below: \n";

		// Do the query template
		var querystring = "mailto:" + emailaddress
		                                              +"?subject=" + WWW.EscapeURL(subject).Replace("+", "%20")
				                                      + "&body=" + WWW.EscapeURL(tiptapstring).Replace("+","%20");


		//open the window
		Application.OpenURL(querystring);
	}
}
