/*
 * Opens the settings scene from a button, passing either the configured camera with "UI" or a
 * RawImage's texture.
 */
using Brimedor;
using UnityEngine;
using UnityEngine.UI;

public class OpenSettings : MonoBehaviour {

    [SerializeField] private Camera sourceCamera;

    public Camera SourceCamera
    {
        get { return sourceCamera; }
        set { sourceCamera = value; }
    }

    public void OnSettingsClick()
    {
        SceneService.LoadSettings(SourceCamera,"UI");
    }

    public void OnSettingsClick(RawImage copyBlur)
    {
        SceneService.LoadSettings(copyBlur.texture);
    }
}
