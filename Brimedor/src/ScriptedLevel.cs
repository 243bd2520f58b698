/*
 * Abstract pausable base holding an inspector-set level name and a view-once flag.
 */
using UnityEngine;

public abstract class ScriptedLevel : PausableBehaviour {
    [SerializeField]
    string LevelName;

    [SerializeField]
    protected bool viewOnce;
}
