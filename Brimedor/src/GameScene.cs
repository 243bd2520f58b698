/*
 * Loads one scene additively on demand and hands it to the state machine. LoadAsync branches on
 * the load state. A loaded scene finalizes at once. For a scene still loading, a coroutine waits
 * and then only raises the loaded event and runs postLoad. An unloaded scene raises a static
 * counter shared by all instances and starts the load coroutine on the Prime31 coroutine
 * surrogate. That coroutine ends only after the Unity operation is done and something outside
 * assigns GameObject. FinalizeLoad then runs preLoad, updates the UI stack and the FSM, raises
 * SceneService.SceneLoadedEvent and runs postLoad.
 */
using System;
using System.Collections;
using Brimedor;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;
using MP = Prime31.AbstractManager;

[Serializable]
public class GameScene {
	[FormerlySerializedAs("scene")]
	[SerializeField]
	private SceneState sceneState;
	
	[NonSerialized]
	private GameObject gameObject;

	public GameScene(SceneState scene) {
		SceneState = scene;
	}

	/// <summary>
	/// Counts loads in flight across all instances; AreAnyScenesLoading stays true until every load
	/// coroutine has reached its loaded step.
	/// </summary>
	private static int sceneLoadingCount = 0;

	public static bool AreAnyScenesLoading {
		get { return sceneLoadingCount > 0; }
	}
	
	public SceneState SceneState {
		get { return sceneState; }
		private set { sceneState = value; }
	}
	private LoadedState State { get; set; }
	public GameObject GameObject { private get { return gameObject; } set { gameObject = value;  } }

	public void LoadAsync(object context = null, Action preLoad = null, Action postLoad = null) {
		switch (State) {
			case LoadedState.Loaded:
				FinalizeLoad(context, preLoad, postLoad);
				break;

			case LoadedState.Loading:
				// A second call made during loading drops its context and preLoad, and the FSM
				// transition is not repeated.
				MP.coroutineSurrogate.StartCoroutine(FirePostEventAfterSceneLoaded(postLoad));
				break;

			case LoadedState.NotLoaded:
				State = LoadedState.Loading;
				++sceneLoadingCount;
                MP.coroutineSurrogate.StartCoroutine(LoadSceneAsync(context, preLoad, postLoad));
				break;
		}
	}

	private IEnumerator FirePostEventAfterSceneLoaded(Action postLoad = null) {
		while (State != LoadedState.Loaded)
			yield return null;

		if (SceneService.SceneLoadedEvent != null) {
			SceneService.SceneLoadedEvent(this);
		}
		if (postLoad != null) {
			postLoad();
		}
	}
	
	private IEnumerator LoadSceneAsync(object context = null, Action preLoad = null, Action postLoad = null) {
		using (new GameSceneTimed("Loaded scene '" + sceneState + "'.")) {
			AsyncOperation asyncOperation = null;
			
			try {
				asyncOperation = SceneManager.LoadSceneAsync(SceneState.Scene, LoadSceneMode.Additive);
			} catch (Exception ex) {
				Log.Error("Scene", "Failed to load scene '" + this + "': " + ex, null);
			}

			while (asyncOperation != null && !asyncOperation.isDone) {
				yield return null;
			}
			while (GameObject == null) {
				yield return null;
			}
			State = LoadedState.Loaded;
			--sceneLoadingCount;
		}

		FinalizeLoad(context, preLoad, postLoad);
	}

	private void FinalizeLoad(object context = null, Action preLoad = null, Action postLoad = null) {
		if (preLoad != null) {
			preLoad();
		}

		if (SceneState != null && SceneState.State.FSM != null) {
			if (!SceneState.State.IsCurrentState) {
				if (SceneState.Stacked) {
					var panel = GameObject.GetComponent<IPanel>();
					// When the top of the UI stack already belongs to this scene's FSM, that entry
					// is replaced instead of a second one being stacked.
					if (!FSMIsOnTopOfUIStack()) {
						UIStack.Stack.Push(SceneState.State, panel, context);
					}
					else {
						UIStack.Stack.Replace(SceneState.State, panel, context);
					}
				}

				Brimedor.StateMachine.FSMService.Go(SceneState.State, context);
			}
		}

		if (SceneService.SceneLoadedEvent != null) {
			SceneService.SceneLoadedEvent(this);
		}

		if (postLoad != null) {
			postLoad();
		}
	}

	private bool FSMIsOnTopOfUIStack() {
		if (UIStack.Stack.Count == 0) {
			return false;
		}
		var currentState = UIStack.Stack.Peek();
		if (currentState != null && SceneState.State.FSM == currentState.FSM) {
			return true;
		}
		return false;
	}

	public override string ToString() {
		return sceneState.Scene;
	}
}
