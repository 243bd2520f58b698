/*
 * Starts a level from the army screen when the fight button is clicked. Outside the editor every
 * army slot must be filled first. After that, league levels spend a ticket or offer a ticket
 * purchase, timed content needs tickets on its server timer, and other levels need enough supply
 * unless they are tutorial levels. Each route that starts the level goes through StartPlaying,
 * which sends a Stage/Start request and, on reply, fades out, plays and finishes a pending start
 * tutorial. ignoreClicking blocks further clicks for five seconds once a start is under way.
 */
using System.Collections;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Army;
using Brimedor.StateMachine;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Button = UnityEngine.UI.Button;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////////
// FightButton

public class FightButton : BehaviourExt
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Fields

	[SerializeField]
	ButtonContent   button;

	[SerializeField]
	private GameObject      glow;

	private bool            ignoreClicking;

	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Properties

	public TutorialElement TutorialElement { get { return button.TutorialElement; } }

	///////////////////////////////////////////////////////////////////////////////////////////////
	//  Methods

	[UsedImplicitly]
	public void Start()
	{
		button.SetListener( OnClick );
		ShowGlow(false);
	}

	private void OnEnable()
	{
	    // Unity stops coroutines when the object is deactivated, so a StartIgnoreClick cut short
	    // could leave clicks blocked; enabling the object again clears the flag.
	    ignoreClicking = false;
	}

	public void ShowGlow( bool active )
	{
	    glow.SetActive(active);
	}

	///////////////////////////////////////////////////////////////////////////////////////////////

	private void OnClick()
	{
		if( ignoreClicking ) return;

        var level = Stage.Instance.LevelRule;

        // In the editor the empty-slot check is skipped; otherwise a popup shows the missing slots
        // and the army screen points to an empty slot.
        if ( !Application.isEditor && !ArmyService.AllSlotsUsed )
        {
            SceneService.LoadBannerPopup(Singleton<ArmySelection>.Instance.MissingSlots(), -1);
            Singleton<ArmySelection>.Instance.ShowTapOnEmptySlot();
            return;
        }

		if ( level.Type == LevelType.League )
		{
		    // With no tickets and no purchase possible, the click does nothing.
		    if( Currencies.Get(Currency.Tickets) > 0 )
		    {
			    StartCoroutine( WaitForAttemptRemovalBeforePlay() );
		    }
		    else if( League.CanPurchaseTicket)
		    {
			    Singleton<Sound>.Instance.PlayFightButton();
			    // After a purchase the callback runs the same attempt-spending path as when
			    // tickets were already held.
			    SceneService.LoadLeagueAttemptShop( Singleton<ArmySelection>.Instance.ArmyCamera, null, null,
				        ()=> { StartCoroutine(WaitForAttemptRemovalBeforePlay()); } );
		    }
		}
		else if ( level.Type == LevelType.TimedContent )
		{
		    var timer = ServerTimers.Get(Brimedor.Village.UI.EventDailyPanel.Category + "TimedContent");
            if (timer.Tickets > 0)
            {
                 Singleton<Sound>.Instance.PlayFightButton();
		        StartPlaying();
		    }
            else
            {
                SceneService.LoadBannerPopup(Polyglot.Localization.Get("EVENT_NOMOREATTEMPTS"), -1);
            }		    
        }
        else
        {
            Singleton<Sound>.Instance.PlayFightButton();

            var supplyCount = Currencies.Get( Currency.Supply );
            if ( HasSupply( supplyCount ) || Levels.IsTutorial( Stage.Instance.LevelRule ) )
            {
                StartPlaying();
            }
            else
            {
                // The shop asks for the shortfall, so a supply cost of 5 with 2 held asks for 3,
                // and StartPlaying is passed as the callback.
                SceneService.LoadMissingCurrency(
                    Singleton<ArmySelection>.Instance.ArmyCamera,
                    new CurrencyValue { Value = LoginServer.CurrentStage.SupplyCost - supplyCount, Type = Currency.Supply },
                    StartPlaying
                );
            }
        }
	}

    private IEnumerator WaitForAttemptRemovalBeforePlay()
    {
	    // Clicks are blocked at once, before the attempt is used, and the half-second wait comes
	    // before the sound and the start.
	    if(!ignoreClicking) StartCoroutine(StartIgnoreClick());
	    Singleton<ArmySelection>.Instance.CurrentAttemptPanel.UseNextAttempt();
	    yield return new WaitForSeconds(0.5f);
	    Singleton<Sound>.Instance.PlayFightButton();
	    StartPlaying();
    }

    private static bool HasSupply(int supplyCount)
    {
        // Having exactly the cost counts as enough.
        return supplyCount >= LoginServer.CurrentStage.SupplyCost;
    }

    private IEnumerator StartIgnoreClick()
    {
	    ignoreClicking = true;
	    yield return new WaitForSeconds(5.0f);
	    ignoreClicking = false;
    }

	///////////////////////////////////////////////////////////////////////////////////////////////

	private void StartPlaying()
	{
		// The guard keeps a second blocking coroutine from starting while one is already running,
		// for example one started by WaitForAttemptRemovalBeforePlay.
		if( !ignoreClicking )
		    StartCoroutine( StartIgnoreClick() );

		// Make a player request to ensure that we're always doing it the same way.
		LoginServer.Execute( "Stage/Start", ServerRequest.Default, StartPlayingAfterServerStageStart );
	}

	private void StartPlayingAfterServerStageStart( PlayerResponse obj )
	{
		StartCoroutine( Singleton<ArmySelection>.Instance.FadeToBlackAndPlay(FinishStartStageTutorial) );
	}

	///////////////////////////////////////////////////////////////////////////////////////////////

	private static void FinishStartStageTutorial()
	{
	    // Only a current Start action of the Army tutorial is finished; any other tutorial step is
	    // left alone.
	    if ( Tutorials.IsCurrentTutorialActionId( LocationType.Army, TrollsModel.TutorialRules.ActionId.Start ))
	    {
			Tutorials.FinishCurrentTutorial();
		}
	}

	///////////////////////////////////////////////////////////////////////////////////////////////
}
