/*
 * Holds references to objects and labels for showing a state and a flag; it has no behavior.
 */
using Brimedor.StateMachine;
using UnityEngine;
using UnityEngine.UI;
using Polyglot;
using JetBrains.Annotations;

public class DebugFSMPanel : MonoBehaviour {
	public GameObject state;
	public Text stateLabel;

	public GameObject flag;
	public Text flagLabel;
}
