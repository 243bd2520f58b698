/*
 * Keeps a serialized SceneState reference; it defines no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using Polyglot;
using JetBrains.Annotations;

public class DebugKeystroke : MonoBehaviour {

    [UnityEngine.SerializeField]
    Brimedor.SceneState debugScene;
}
