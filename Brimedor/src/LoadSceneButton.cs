using System.Collections;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Campaign;
using Brimedor.StateMachine;
using UnityEngine;

/// <summary>
/// A button for loading a given scene once clicked upon.
/// </summary>
public class LoadSceneButton : AbstractButton
{
	/// <summary>
	/// The scenes that can be loaded from this button.
	/// </summary>
	public enum LoadableScene
	{
		Village,
		Worldmap
	};

	public LoadableScene scene;
	public bool fadeToBlack;
	[SerializeField] private bool isWorldMap;
	private GameObject content;
	private FSMState FSMState { get; set; }

	/// <summary>
	/// The state listener is added once, by whichever of Start or SetActive first finds content
	/// unset.
	/// </summary>
	void Start()
	{
		if (this.content == null)
		{
			this.content = this.gameObject;
			FSMService.AddStateChangedListener(this.SetGraphics, this.FSMState != null ? this.FSMState.FSM : null);
		}
		this.SetGraphics();
	}


	// Event functions
	/// <summary>
	/// Unity event function.
	/// Is called whenever the map button is clicked to transfer the user onto another scene.
	/// </summary>
	public override void OnClick()
	{
        StartCoroutine(this.LoadScene());
	}

	private void SetGraphics(FSMDesc fsmDesc = null, StateDesc stateDesc = null)
	{
		// Only a non-world-map button is hidden while the current chapter belongs to the Tutorial
		// campaign.
		if (!this.isWorldMap && ChapterPanel.Instance != null && ChapterPanel.Instance.GetChapterRule() != null && ChapterPanel.Instance.GetChapterRule().CampaignName == "Tutorial")
		{
			this.content.SetActive(false);
		}
		else
		{
			this.content.SetActive(true);
		}
	}

	private IEnumerator LoadScene()
	{
		if (this.fadeToBlack)
		{
			yield return FadeToBlack.Instance.HideGame();
		}

		switch (this.scene)
		{
			case LoadableScene.Village:
				{
					// Going to the village first clears the state machine stack.
					FSMService.ClearStack();
					SceneService.LoadVillage(done: this.UnFadeBlack);
					break;
				}
			case LoadableScene.Worldmap:
				{
					SceneService.LoadWorldmap(done: this.UnFadeBlack);
					break;
				}
		}
	}

	/// <summary>
	/// Called by the scene load once it completes; the screen unfades only when this button faded
	/// it.
	/// </summary>
	private void UnFadeBlack()
	{
		if (this.fadeToBlack)
		{
			FadeToBlack.Instance.ShowGame();
		}
	}

	public void SetActive(bool b)
	{
		if (this.content == null)
		{
			this.content = this.gameObject;
			FSMService.AddStateChangedListener(this.SetGraphics, this.FSMState != null ? this.FSMState.FSM : null);
		}
		this.content.SetActive(b);
	}
}
