/*
 * Registers a scene's root object with SceneService under its scene name in Awake. In Start it
 * creates the startup scripts prefab if no instance exists yet. It also logs an error when the
 * root has a parent. SceneAttribute marks the scene name field with the Assets/Scenes folder and
 * the .unity extension.
 */
using System;
using JetBrains.Annotations;
using Object = UnityEngine.Object;
using UnityEngine;

public class SceneAttribute : AssetNameFieldAttribute {

    public SceneAttribute() : base("Assets/Scenes", true, true, ".unity") {
    }

}

public class SceneRoot : BehaviourExt {

    [SerializeField, Scene]
    private string scene = "Test";

    /// <summary>
    /// Static, so it is shared by every SceneRoot and only the first root to reach Start creates
    /// the prefab instance. Because the field is typed as a Unity Object, a destroyed instance
    /// compares equal to null, and the next Start creates it again.
    /// </summary>
    private static Object startupScripts = null;

    [SerializeField]
    private GameObject startupScriptsPrefab;

    public bool ShowCurrency;

    #region Properties

    public string Scene {
        get { return scene; }
        set { scene = value; }
    }

    #endregion

    #region Unity

    [UsedImplicitly]
    public void Awake() {
        Brimedor.SceneService.AddScene(scene, gameObject);
    }

    [UsedImplicitly]
    public void Start() {
        CreateHelperObjects(PoolService.Instantiate);
        if (transform.parent != null)
            Log.Error("Scene", "Scene " + this + " was loaded that has a parent.", this);
    }

    #endregion

    #region Helpers

    /// <summary>
    /// The instantiate function is passed in by the caller, and Start passes
    /// PoolService.Instantiate.
    /// </summary>
    public void CreateHelperObjects(Func<Object, Object> instantiate) {
        if (startupScripts == null) {
            using (new GameSceneTimed("Instantiated startup scripts prefab."))
                startupScripts = instantiate(startupScriptsPrefab);
        }
    }

    /// <summary>
    /// Finds the object by the name StartupScripts rather than through the stored reference, and
    /// GameObject.Find only returns active objects.
    /// </summary>
    public void RemoveHelperObjects(Action<GameObject> destroy) {
        var obj = GameObject.Find("StartupScripts");
        if (obj != null)
            destroy(obj);
    }

    #endregion

}
