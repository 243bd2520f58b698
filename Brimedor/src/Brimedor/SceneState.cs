using UnityEngine;
using Brimedor.StateMachine;

namespace Brimedor
{
	/// <summary>
	/// Scene state binds a scene with the corresponding game state.
	/// </summary>
	public class SceneState : UnityEngine.ScriptableObject
	{
        /// <summary>
        /// Stores a scene asset path; SceneService matches it exactly against literal
        /// "Assets/Scenes/..." paths.
        /// </summary>
        [SerializeField,Scene]
		string scene;
	    public string Scene { get { return scene; } private set { scene = value; } }

        [SerializeField]
        FSMState state;
        public FSMState State { get { return state; } }

        /// <summary>
        /// Defaults to true, so assets that never set it are treated as stacked.
        /// </summary>
        [SerializeField]
        bool stacked = true;
        public bool Stacked { get { return stacked; } }
	}
}
