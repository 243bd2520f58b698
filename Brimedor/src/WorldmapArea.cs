/*
 * Serves as the base for areas on the world map. It toggles between available and unavailable
 * content and is registered for localization callbacks from Start until OnDestroy. It passes
 * tutorial pointers to its button and sets the animator parameters Hide, IsNew, Spawn and
 * UpdatedInfo, which WorldMapPanel uses in its reveal and focus sequences. The base IsAvailable
 * returns false, so subclasses must override it to show up.
 */
using UnityEngine;
using UnityEngine.UI;
using Polyglot;
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;

public class WorldmapArea : MonoBehaviour, ILocalize
{
	[Header("Area Variables")]
	public GameObject Content;
	public GameObject OffContent;
	public Text nameDisplay;
	[SerializeField]	public ButtonContent Button;
	public Animator animator;

	protected virtual void Start()
	{
		Localization.Instance.AddOnLocalizeEvent(this);
	}

	protected virtual void OnDestroy()
	{
		Localization.Instance.RemoveOnLocalizeEvent(this);
	}

	public virtual void OnLocalize()
	{

	}

	/// <summary>
	/// Either content object may be unassigned. Only the assigned ones are switched.
	/// </summary>
	public virtual void SetAvailable(bool isAvailable)
	{
		if (Content != null)
		{
			Content.SetActive(isAvailable);
		}
		if (OffContent != null)
		{
			OffContent.SetActive(!isAvailable);
		}
	}

	public virtual bool IsAvailable()
	{
		return false;
	}

	public virtual void OnClick()
	{
		// Remembers this area, so the map returns here after focus sequences.
		Singleton<WorldMapPanel>.Instance.SetLastFocusArea(this.GetComponent<RectTransform>());

		// While a SelectChapter tutorial is active, a click turns scrolling back on, since a
		// forced tutorial locked it, and finishes that tutorial.
		if (Tutorials.IsCurrentTutorialActionId(LocationType.Campaign, ActionId.SelectChapter))
		{
			Singleton<WorldMapPanel>.Instance.SetScrollRectEnabled(true);
			Singleton<Tutorials>.Instance.FinishTutorial(Tutorials.CurrentTutorial);
		}
	}

	public virtual void ShowTutorial(Camera pointCamera, TutorialActionRule rule, string textKey)
	{
		if (Button != null)
		{
			Button.ShowTutorial(pointCamera, rule, textKey);
		}
		else
		{
			Log.Error("WorldmapArea", "Nullref to ButtonContent");
		}
	}

	public void SetAnimatorHide(bool hide)
	{
		this.animator.SetBool("Hide", hide);
	}

	public void SetAnimatorIsNew(bool isNew)
	{
		this.animator.SetBool("IsNew", isNew);
	}

	public void TriggerAnimatorSpawn()
	{
		this.animator.SetTrigger("Spawn");
	}

	public void TriggerUpdatedInfo()
	{
		this.animator.SetTrigger("UpdatedInfo");
	}
}
