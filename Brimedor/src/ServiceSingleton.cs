/*
 * Base for singleton services. When an enabled ServiceSelector exists, Start registers with it and
 * waits until IsReady is set; without a selector that wait is skipped. It then waits for
 * GameProgress to exist and finish loading. Only after that does it call the InitializeService
 * hook and set Initialized.
 */
using System.Collections;
using JetBrains.Annotations;

public class ServiceSingleton<T> : Singleton<T>, IService where T : class {
    [System.NonSerialized]
    bool isReady;

    [System.NonSerialized]
    bool initialized;

    public bool IsReady { get { return isReady; } set { isReady = value; } }
    public bool Initialized { get { return initialized; } set { initialized = value; } }

	[UsedImplicitly]
    public virtual IEnumerator Start() {
		if (Singleton<ServiceSelector>.HasInstance() && Singleton<ServiceSelector>.Instance.enabled) {
			Singleton<ServiceSelector>.Instance.AddService(this);
			while (!IsReady) {
				yield return null;
			}
		}

		while (!Singleton<GameProgress>.HasInstance() || !Singleton<GameProgress>.Instance.Loaded) {
			yield return null;
		}

        InitializeService();
        Initialized = true;
    }

    protected virtual void InitializeService() { }

    string IService.Name { get { return base.Name; } }
}
