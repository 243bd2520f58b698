/*
 * Toggles the grid state machine between its normal and sell states when the button is clicked or
 * a drag starts, and on drag end passes the mouse's world position to
 * MainGuiConnect.OnFieldReleased. Each of these acts only while Interactable and ActiveSelf hold;
 * ActiveSelf needs sell unlocked by game progress and allowed by the tutorial, or else the
 * tutorial override. The unlock flag is recomputed on enable, on the stage setup and level start
 * events, and when TutorialOverride is set. Update mirrors the active and sell-selected states
 * into the Animator.
 */
using Brimedor;
using Brimedor.StateMachine;
using Brimedor.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.EventSystems;
using JetBrains.Annotations;

public class SellButton : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    [SerializeField]
    GameObject content;

    [SerializeField]
    FSMDesc gridFSM;

    [SerializeField]
    StateDesc normalState;

    [SerializeField]
    StateDesc sellState;

    [SerializeField]
    MegaImage image;

    [SerializeField]
    ButtonContent button;

    [SerializeField]
    Animator animator;

    [SerializeField]
    TutorialElement tutorialElement;

    bool isActive = false;
    bool tutorialOverride = false;

    public MegaImage Image
    {
        get { return image; }
        set { image = value; }
    }

    public ButtonContent Button
    {
        get { return button; }
        set { button = value; }
    }

    public Animator Animator
    {
        get { return animator; }
        set { animator = value; }
    }

    public TutorialElement TutorialElement
    {
        get { return tutorialElement; }
        set { tutorialElement = value; }
    }

    public bool TutorialOverride
    {
        get { return tutorialOverride; }
        // Setting the override reruns OnEnable, so the unlock flag and the image refresh at once.
        set { tutorialOverride = value; OnEnable(); }
    }

    /// <summary>
    /// Tutorial gate, changed through SetActive; it starts open.
    /// </summary>
    private bool isTutorialActive = true;


    public bool Interactable
    {
        get { return button.Interactable; }
        set { button.Interactable = value; }
    }


    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        if(!Interactable)
            return;
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        if (!Interactable)
            return;

        if (ActiveSelf())
        {
            Vector2 forward = Singleton<Layout>.Instance.MouseToWorld();
            PausableSingleton<MainGuiConnect>.Instance.OnFieldReleased(forward);
        }
    }

    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        if (!Interactable)
            return;
        
        if(ActiveSelf())
        {
            // The target flips: from sellState it goes back to normalState, and from any other
            // state it enters sellState.
            FSMService.Go(gridFSM, gridFSM.CurrentState == sellState ? normalState : sellState);
        }
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (!Interactable)
            return;
        
        if (ActiveSelf())
        {
            FSMService.Go(gridFSM, gridFSM.CurrentState == sellState ? normalState : sellState);
        }
    }


    [UsedImplicitly]
    public void Start()
    {
        animator.SetBool("CanAfford", true);

        // Removing before adding keeps a single subscription if Start runs again; both events
        // share OnLevelSetup.
        Stage.LevelSetupEvent -= OnLevelSetup;
        Stage.LevelSetupEvent += OnLevelSetup;
        Stage.LevelStartedEvent -= OnLevelSetup;
        Stage.LevelStartedEvent += OnLevelSetup;
    }

    [UsedImplicitly]
    public void OnEnable()
    {
        CacheIsActive();
        Image.Update();
    }

    private bool ActiveSelf()
    {
        return (isActive && isTutorialActive) || tutorialOverride;
    }

    void OnLevelSetup(LevelRule levelDesc)
    {
        CacheIsActive();
    }

    void CacheIsActive()
    {
        // Without a Stage the previous isActive value is kept.
        if (!PausableSingleton<Stage>.HasInstance())
            return;

        // Sell unlocks once progress has an entry for the stage named by SellAvailableAfterStage.
        isActive = Singleton<GameProgress>.Instance.Data.Stages.ContainsKey(Rules.Settings.Battle.SellAvailableAfterStage);
    }

    [UsedImplicitly]
    public void Update()
    {
        animator.SetBool("Active", ActiveSelf());
        animator.SetBool("Selected", gridFSM.CurrentState == sellState);
    }

    public void SetActive(bool active)
    {
        isTutorialActive = active;
    }
}
