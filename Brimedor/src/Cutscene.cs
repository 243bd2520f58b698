/*
 * Plays a cutscene asset as a sequence of events over a dialog panel. StartCutscene stores a
 * CutsceneContext in the static Context, or hands loading to SceneService when no instance exists;
 * Open then calls DoStartCutscene, which clears leftovers, shows Content, places the script's
 * background and starts runCutscene. That coroutine runs the events through RunEvent in order,
 * waiting for each before moving on, while text and character changes run as their own coroutines
 * and WaitForClick blocks until OnClick. After the last event the viewing is recorded and Close
 * clears everything, pops the dialog and invokes the completion callback.
 */
using System.Collections;
using Polyglot;
using TrollsModel;
using UnityEngine;
using Brimedor;
using Brimedor.Village.UI;
public class Cutscene : StateDialogSingleton<Cutscene>
{
    /// <summary>
    /// Bundles what one run needs; a null script is only logged here, not rejected, though
    /// runCutscene later reads its events and name.
    /// </summary>
    public class CutsceneContext
    {
        public LocationType location;
        public CutsceneScript script;
        public CutsceneComplete onComplete;

        public CutsceneContext(LocationType l, CutsceneScript s, CutsceneComplete c)
        {
            if (s == null)
                Log.Error("Cutscene", "ERROR, Script can not be null!", null);
            script = s;
            onComplete = c;
        }
    }

    /// <summary>
    /// Static so it can be set before an instance exists and read once one opens; Open, runCutscene
    /// and Close all read whatever value it holds at that moment.
    /// </summary>
    public static CutsceneContext Context;
    public Transform Background;
    public GameObject tapIcon;
    public Animator leftCharacterContainer;
    public Animator rightCharacterContainer;
    public Animator leftText;
    public Animator rightText;
    public Animator middleText;
    public Animator letterbox;
    /// <summary>
    /// Event played by RunDebugEvent from the editor, outside the script's own sequence.
    /// </summary>
    [Header( "DEBUG EVENT" )]
    public CutsceneScript.CutsceneEvent debugEvent;

    /// <summary>
    /// Set by a WaitForClick event and cleared by OnClick or Clear; the pending WaitWhile resumes
    /// as soon as it turns false.
    /// </summary>
    bool waitingForClick = false;

    /// <summary>
    /// Instances currently shown on each side, created by DoChangeCharacter; TriggerAnimation and
    /// text changes reach their Animators through these.
    /// </summary>
    private GameObject leftCharacter;
    private GameObject rightCharacter;

    /// <summary>
    /// Runs only while Content is active, so a debug event never plays into a hidden cutscene.
    /// </summary>
    [ExposeInEditor]
    void RunDebugEvent()
    {
        if (Content.activeSelf)
        {
            StartCoroutine( RunEvent( debugEvent ) );
        }
    }

    /// <summary>
    /// Returns the running script, or null when no context is set.
    /// </summary>
    public CutsceneScript Script()
    {
        if (Context != null)
        {
            return Context.script;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Index of the event being run; runCutscene advances it after each event finishes, so it
    /// reaches events.Length once all have played.
    /// </summary>
    int currentCutsceneStep;
    public int CurrentCutsceneStep()
    {
        return currentCutsceneStep;
    }

    /// <summary>
    /// Starts playback only with a context that has a script; the script check uses Unity's object
    /// truthiness, so a missing or destroyed asset also counts as absent.
    /// </summary>
    protected override void Open()
    {
        IsOpen = true;
        if (Context != null && Context.script)
        {
            DoStartCutscene();
        }
    }

    /// <summary>
    /// true always opens; false closes only when Content is visible, so a close request for an
    /// already hidden cutscene just logs.
    /// </summary>
    protected override void Toggle( bool toggle )
    {
        if (toggle == true)
        {
            Open();
        }
        else if (toggle == false && Content.activeSelf)
        {
            Close();
        }
        else
        {
            Debug.Log( "ERROR trying to toggle cutscene " + toggle + ", but Content active is " + Content.activeSelf );
        }
    }

    /// <summary>
    /// Keeps the panel hidden on enable until DoStartCutscene shows it.
    /// </summary>
    void OnEnable()
    {
        Content.SetActive( false ); 
    }

    /// <summary>
    /// The scene is cleared and hidden and PopSelf runs before the callback is invoked, so the
    /// callback sees the cutscene already closed.
    /// </summary>
    protected override void Close()
    {
        Clear();
        Content.SetActive( false );
        IsOpen = false;
        PopSelf();
        if (Context.onComplete != null)
            Context.onComplete.Invoke();
    }

    public delegate void CutsceneComplete();
    /// <summary>
    /// Entry point; location is passed on to SceneService when the cutscene scene has to be loaded,
    /// and complete defaults to no callback.
    /// </summary>
    static public void StartCutscene(LocationType location, CutsceneScript script, CutsceneComplete complete = null)
    {
        if (Cutscene.HasInstance())
        {
            Debug.Log("Cutscene-scene is already open.");
            // With an instance already present the context is replaced with the new script and
            // completion callback.
            Context = new CutsceneContext( location, script, complete );
            Instance.Open();
        }
        else
        {
            SceneService.LoadCutscene( location, script, complete );
        }
    }

    /// <summary>
    /// Clear runs even if Content was already active, so a running cutscene's background,
    /// characters and texts are torn down before the new one starts.
    /// </summary>
    void DoStartCutscene()
    {
        if (Content.activeSelf)
        {
            Debug.Log( "WARNING: Cutscene Content already active, is a cutscene still running?" );
        }
        Clear();
        Content.SetActive( true );
        // The script-level background is optional; its instance is parented to Background at zero
        // local position and rotation, and every transform in it is moved to this object's layer.
        if (Context.script.background != null)
        {
            GameObject bgInstance = (GameObject)Object.Instantiate( Context.script.background );
            bgInstance.transform.SetParent( Background, false );
            bgInstance.transform.localPosition = Vector3.zero;
            bgInstance.transform.localRotation = Quaternion.identity;
            foreach (Transform child in bgInstance.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = this.gameObject.layer;
            }
        }
        StartCoroutine( runCutscene() );
    }

    /// <summary>
    /// Resets the panel to empty: removes the first background child, both character instances and
    /// anything left in each container's first child, hides and resets every animator whose object
    /// is active, empties the three text keys and hides the tap icon.
    /// </summary>
    void Clear()
    {
        if (Background.childCount > 0)
        {
            Destroy( Background.GetChild( 0 ).gameObject );
        }
        if (leftCharacter != null)
        {
            Destroy( leftCharacter );
        }
        if (rightCharacter != null)
        {
            Destroy( rightCharacter );
        }
        // The container's first child is the slot DoChangeCharacter parents clones into, so this
        // also removes a character that is in the slot but no longer referenced.
        if (leftCharacterContainer.transform.GetChild(0).childCount != 0)
        {
            Destroy(leftCharacterContainer.transform.GetChild(0).GetChild(0).gameObject);
        }
        if (rightCharacterContainer.transform.GetChild(0).childCount != 0)
        {
            Destroy(rightCharacterContainer.transform.GetChild(0).GetChild(0).gameObject);
        }
        // Animator parameters are set only on objects active in the hierarchy.
        if (leftCharacterContainer.gameObject.activeInHierarchy)
        {
            leftCharacterContainer.SetBool( "Show", false );
            leftCharacterContainer.SetTrigger( "Reset" );
        }
        leftCharacter = null;
        if (rightCharacterContainer.gameObject.activeInHierarchy)
        {
            rightCharacterContainer.SetBool( "Show", false );
            rightCharacterContainer.SetTrigger( "Reset" );
        }
        rightCharacter = null;
        waitingForClick = false;
        // Each text's Key is emptied as well as hidden, because DoChangeText chooses between Show,
        // hide and NewText from whether the current key is empty.
        if (leftText.gameObject.activeInHierarchy)
        {
            leftText.SetBool( "Show", false );
            leftText.SetTrigger( "Reset" );
            (leftText.GetComponentInChildren<LocalizedText>()).Key = string.Empty;
        }
        if (rightText.gameObject.activeInHierarchy)
        {
            rightText.SetBool( "Show", false );
            rightText.SetTrigger( "Reset" );
            (rightText.GetComponentInChildren<LocalizedText>()).Key = string.Empty;
        }
        if (middleText.gameObject.activeInHierarchy)
        {
            middleText.SetBool( "Show", false );
            middleText.SetTrigger( "Reset" );
            (middleText.GetComponentInChildren<LocalizedText>()).Key = string.Empty;
        }
        tapIcon.SetActive( false );
    }

    /// <summary>
    /// Called from input; a click counts only while a WaitForClick event is pending and is
    /// otherwise ignored.
    /// </summary>
    public void OnClick()
    {
        if (waitingForClick)
        {
            waitingForClick = false;
        }
    }

    IEnumerator runCutscene()
    {
        currentCutsceneStep = 0;
        while (currentCutsceneStep < Context.script.events.Length)
        {
            yield return RunEvent( Context.script.events[currentCutsceneStep] );
            currentCutsceneStep++;
        }
        // Marks the cutscene as seen under "Cutscene." plus the asset name, e.g. "Cutscene.Intro"
        // for an asset named Intro; this is reached only after every event has run.
        GameProgress.Instance.AddLocationViewed( LocationType.Cutscene, "Cutscene." + Context.script.name );
        Close();
    }

    /// <summary>
    /// Runs one event. Only WaitForClick, WaitForTime, ChangeBG and FadeToBlack yield, so only they
    /// hold runCutscene back; Text and ChangeCharacter start independent coroutines and the next
    /// event begins in the same frame, so their one-second waits overlap whatever follows.
    /// </summary>
    IEnumerator RunEvent(CutsceneScript.CutsceneEvent e)
    {
        switch (e.type)
        {
            case CutsceneScript.CutsceneEvent.EventType.Text:
                StartCoroutine( DoChangeText( e.align, e.text ) );
                break;
            case CutsceneScript.CutsceneEvent.EventType.ChangeCharacter:
                StartCoroutine( DoChangeCharacter( e.side, e.prefab ) );
                break;
            case CutsceneScript.CutsceneEvent.EventType.TriggerAnimation:
                // e.text names the Animator trigger; a missing character or Animator is skipped
                // without a message.
                if (e.side == CutsceneScript.CutsceneEvent.Side.Left)
                {
                    if (leftCharacter != null && leftCharacter.GetComponent<Animator>() != null)
                        leftCharacter.GetComponent<Animator>().SetTrigger( e.text );
                }
                else
                {
                    if (rightCharacter != null && rightCharacter.GetComponent<Animator>() != null)
                        rightCharacter.GetComponent<Animator>().SetTrigger( e.text );
                }
                break;
            case CutsceneScript.CutsceneEvent.EventType.WaitForClick:
                waitingForClick = true;
                tapIcon.SetActive( true );
                // WaitWhile checks the flag every frame, so the tap icon stays up until OnClick or
                // Clear resets it.
                yield return new WaitWhile( () => waitingForClick );
                tapIcon.SetActive( false );
                break;
            case CutsceneScript.CutsceneEvent.EventType.WaitForTime:
                yield return new WaitForSeconds( e.floatValue );
                break;
            // Unlike the script-level background, the old background is removed first, and the
            // event then waits floatValue seconds, e.g. 2 holds the script for two seconds after
            // the swap.
            case CutsceneScript.CutsceneEvent.EventType.ChangeBG:
                if (Background.childCount > 0)
                {
                    Destroy( Background.GetChild( 0 ).gameObject );
                }
                if (e.prefab != null)
                {
                    GameObject bgInstance = (GameObject)Object.Instantiate( e.prefab );
                    bgInstance.transform.SetParent( Background, false );
                    bgInstance.transform.localPosition = Vector3.zero;
                    bgInstance.transform.localRotation = Quaternion.identity;
                    foreach (Transform child in bgInstance.GetComponentsInChildren<Transform>())
                    {
                        child.gameObject.layer = this.gameObject.layer;
                    }
                }
                yield return new WaitForSeconds( e.floatValue );
                break;
            case CutsceneScript.CutsceneEvent.EventType.FadeToBlack:
                // true fades the game out through HideGame, false fades it back in through
                // ShowGame; the returned value is yielded before the next event starts.
                if (e.toggle == true)
                {
                    yield return FadeToBlack.Instance.HideGame();
                }
                else
                {
                    yield return FadeToBlack.Instance.ShowGame();
                }
                break;
            case CutsceneScript.CutsceneEvent.EventType.Letterbox:
                letterbox.SetBool( "Show", e.toggle );
                break;
            case CutsceneScript.CutsceneEvent.EventType.PlayAudio:
                Sound.Instance.Play( e.text );
                break;
            // Tries the ScrollRectFocus under Background, then any in the scene, and last the
            // village camera using only vector2.x; floatValue is passed to the scroll call, and
            // none of these is waited for.
            case CutsceneScript.CutsceneEvent.EventType.ScrollBG:
                if (Background != null && Background.GetComponentInChildren<ScrollRectFocus>() != null)
                {
                    Background.GetComponentInChildren<ScrollRectFocus>().SetNormalizedDestination( e.vector2, null, e.floatValue, false, ScrollRectFocus.LerpType.Linear );
                }
                else if (FindObjectOfType<ScrollRectFocus>() != null)
                {
                    FindObjectOfType<ScrollRectFocus>().SetNormalizedDestination( e.vector2, null, e.floatValue, false, ScrollRectFocus.LerpType.Linear );
                }
                else
                {
                    StartCoroutine( VillageCameraPanel.Instance.ScrollTo( e.vector2.x ) );
                }
                break;
            // Same fallback chain, but the target is the world-map area whose object name equals
            // e.text; the village camera fallback still uses vector2.x.
            case CutsceneScript.CutsceneEvent.EventType.ScrollToTarget:
                if (Background != null && Background.GetComponentInChildren<ScrollRectFocus>() != null)
                {
                    Background.GetComponentInChildren<ScrollRectFocus>().FocusOnRectTransform( FindBGScrollTarget( e.text ), null, e.floatValue, false, ScrollRectFocus.LerpType.Linear );
                }
                else if (FindObjectOfType<ScrollRectFocus>() != null)
                {
                    FindObjectOfType<ScrollRectFocus>().FocusOnRectTransform( FindBGScrollTarget( e.text ), null, e.floatValue, false, ScrollRectFocus.LerpType.Linear );
                }
                else
                {
                    StartCoroutine( VillageCameraPanel.Instance.ScrollTo( e.vector2.x ) );
                }
                break;
            case CutsceneScript.CutsceneEvent.EventType.ToggleGUIElement:
                // Warchief is the only element handled; it toggles the village overlay's button
                // panel.
                switch (e.gui)
                {
                    case CutsceneScript.CutsceneEvent.GUIElements.Warchief:
                        VillageOverlay.Instance.ButtonPanel.SetActive( e.toggle );
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Looks up by exact GameObject name, checking the village, league, challenges and boss areas,
    /// then chapter areas, then event areas, and returns the first match. Null array entries are
    /// logged and skipped; with no world map or no match the result is null.
    /// </summary>
    private RectTransform FindBGScrollTarget(string target)
    {
        if (!WorldMapPanel.HasInstance())
        {
            return null;
        }
        if (WorldMapPanel.Instance.VillageArea.gameObject.name == target)
        {
            return WorldMapPanel.Instance.VillageArea.transform as RectTransform;
        }
        if (WorldMapPanel.Instance.LeagueArea.gameObject.name == target)
        {
            return WorldMapPanel.Instance.LeagueArea.transform as RectTransform;
        }
        if (WorldMapPanel.Instance.ChallengesArea.gameObject.name == target)
        {
            return WorldMapPanel.Instance.ChallengesArea.transform as RectTransform;
        }
        if (WorldMapPanel.Instance.BossArea.gameObject.name == target)
        {
            return WorldMapPanel.Instance.BossArea.transform as RectTransform;
        }
        for(int i = 0; i < WorldMapPanel.Instance.ChapterAreas.Length; i++)
        {
            var chapter = WorldMapPanel.Instance.ChapterAreas[i];
            if (chapter == null)
            {
                Log.ErrorNullRef( "Worldmap", "ChapterAreas[" + i + "]", this );
                continue;
            }
            if (chapter.gameObject.name == target)
            {
                return chapter.transform as RectTransform;
            }
        }
        for(int i = 0; i < WorldMapPanel.Instance.EventAreas.Length; i++)
        {
            var chapter = WorldMapPanel.Instance.EventAreas[i];
            if (chapter == null)
            {
                Log.ErrorNullRef( "Worldmap", "EventAreas[" + i + "]", this );
                continue;
            }
            if (chapter.gameObject.name == target)
            {
                return chapter.transform as RectTransform;
            }
        }
        return null;
    }

    /// <summary>
    /// Swaps the character on one side: an existing one is hidden, given one second to animate out
    /// and destroyed; a non-null prefab is then instantiated into the container's first child,
    /// moved to this object's layer, centred and shown. A null prefab only removes the current
    /// character.
    /// </summary>
    IEnumerator DoChangeCharacter(CutsceneScript.CutsceneEvent.Side side, GameObject newPrefab)
    {
        if (side == CutsceneScript.CutsceneEvent.Side.Left)
        {
            if (leftCharacter != null)
            {
                leftCharacterContainer.SetBool( "Show", false );
                yield return new WaitForSeconds( 1f );
                Destroy( leftCharacter );
                leftCharacter = null;
            }
            if (newPrefab != null)
            {
                GameObject clone = (GameObject)Instantiate( newPrefab );
                clone.transform.SetParent(leftCharacterContainer.transform.GetChild(0), false);
                foreach (Transform child in clone.GetComponentsInChildren<Transform>())
                {
                    child.gameObject.layer = this.gameObject.layer;
                }
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localRotation = Quaternion.identity;
                leftCharacter = clone;
                leftCharacterContainer.SetBool( "Show", true );
            }
        }
        else
        {
            if (rightCharacter != null)
            {
                rightCharacterContainer.SetBool( "Show", false );
                yield return new WaitForSeconds( 1f );
                Destroy( rightCharacter );
                rightCharacter = null;
            }
            if (newPrefab != null)
            {
                GameObject clone = (GameObject)Instantiate( newPrefab );
                clone.transform.SetParent(rightCharacterContainer.transform.GetChild(0), false);
                foreach (Transform child in clone.GetComponentsInChildren<Transform>())
                {
                    child.gameObject.layer = this.gameObject.layer;
                }
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localRotation = Quaternion.identity;
                rightCharacter = clone;
                rightCharacterContainer.SetBool( "Show", true );
            }
        }
    }

    /// <summary>
    /// Picks the animation from old and new keys: empty to empty does nothing, empty to text plays
    /// Show, text to empty hides and waits one second before the key is cleared so the old text
    /// stays visible while fading, and text to text fires NewText. The side's character, if any,
    /// gets a Talk trigger for non-empty text.
    /// </summary>
    IEnumerator DoChangeText(CutsceneScript.CutsceneEvent.Align alignment, string newText)
    {
        if (alignment == CutsceneScript.CutsceneEvent.Align.Left)
        {
            string oldText = (leftText.GetComponentInChildren<LocalizedText>()).Key;
            if (string.IsNullOrEmpty( newText ) && string.IsNullOrEmpty( oldText ))
            {
                //Nothing
            }
            else if (string.IsNullOrEmpty( oldText ))
            {
                leftText.SetBool( "Show", true );
            }
            else if (string.IsNullOrEmpty( newText ))
            {
                leftText.SetBool( "Show", false );
                yield return new WaitForSeconds( 1f );
            }
            else
            {
                leftText.SetTrigger( "NewText" );
            }
            (leftText.GetComponentInChildren<LocalizedText>()).Key = newText;
            if (leftCharacter != null && !string.IsNullOrEmpty( newText ) && leftCharacter.GetComponent<Animator>() != null)
            {
                leftCharacter.GetComponent<Animator>().SetTrigger( "Talk" );
            }
        }
        else if (alignment == CutsceneScript.CutsceneEvent.Align.Right)
        {
            if (string.IsNullOrEmpty( newText ) && string.IsNullOrEmpty( (rightText.GetComponentInChildren<LocalizedText>()).Key ))
            {
                //Nothing
            }
            else if (string.IsNullOrEmpty( (rightText.GetComponentInChildren<LocalizedText>()).Key ))
            {
                rightText.SetBool( "Show", true );
            }
            else if (string.IsNullOrEmpty( newText ))
            {
                rightText.SetBool( "Show", false );
                yield return new WaitForSeconds( 1f );
            }
            else
            {
                rightText.SetTrigger( "NewText" );
            }
            (rightText.GetComponentInChildren<LocalizedText>()).Key = newText;
            if (rightCharacter != null && !string.IsNullOrEmpty( newText ) && rightCharacter.GetComponent<Animator>() != null)
            {
                rightCharacter.GetComponent<Animator>().SetTrigger( "Talk" );
            }
        }
        else
        {
            if (string.IsNullOrEmpty( newText ) && string.IsNullOrEmpty( (middleText.GetComponentInChildren<LocalizedText>()).Key ))
            {
                //Nothing
            }
            else if (string.IsNullOrEmpty( (middleText.GetComponentInChildren<LocalizedText>()).Key ))
            {
                middleText.SetBool( "Show", true );
            }
            else if (string.IsNullOrEmpty( newText ))
            {
                middleText.SetBool( "Show", false );
                yield return new WaitForSeconds( 1f );
            }
            else
            {
                middleText.SetTrigger( "NewText" );
            }
            (middleText.GetComponentInChildren<LocalizedText>()).Key = newText;
        }
    }
}
