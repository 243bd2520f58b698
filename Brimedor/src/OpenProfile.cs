/*
 * Opens the profile scene from a button click, passing along the configured camera.
 */
using Brimedor;
using UnityEngine;
using UnityEngine.UI;

public class OpenProfile : MonoBehaviour
{
    [SerializeField] private Camera sourceCamera;

    public Camera SourceCamera
    {
        get { return sourceCamera; }
        set { sourceCamera = value; }
    }



    public void OnProfileClick()
    {
        SceneService.LoadProfile(SourceCamera);
    }

}
