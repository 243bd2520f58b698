/*
 * Shows a running frame-rate average and the last frame's time in milliseconds. It also shows the
 * debug server-instability setting when a second label is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using Polyglot;
using JetBrains.Annotations;

public class DebugFPSLabel : MonoBehaviour {

    [SerializeField]
    Text label;

	[SerializeField]
	Text serverLabel;

	int frames = 0;
	[SerializeField]
	float updateInterval = 0.2f;
	float lastInterval;
	float fps;

	void Start() {	
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
        label.text = string.Empty;

		if (serverLabel != null) {
			serverLabel.text = string.Empty;
		}
	}

	void Reset() {
		label = GetComponent<Text>();
	}

	void Update()
	{
        if (label == null) {
            return;
        }

		++frames;
		float timeNow = Time.realtimeSinceStartup;
		// Frames are counted until more than updateInterval real seconds pass, then averaged over
		// that span; for example, 12 frames in 0.21 s gives about 57.1 FPS.
		if( timeNow > lastInterval + updateInterval ) 
		{
			fps = frames / (timeNow - lastInterval);
			frames = 0;
			lastInterval = timeNow;
		}

        label.text = string.Format("FPS Average:\t{0:00.0}\nDeltaTime:\t{1:0}ms ", fps, Time.deltaTime * 1000f);

		if (serverLabel != null) {
			serverLabel.text = string.Format("Server Instability: {0}", DebugSettings.Instance.ServerInstability);		
		}

	}

}
