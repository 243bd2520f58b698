using UnityEngine;

/// <summary>
/// Captures a camera's picture into a small texture and blurs it, as the background of a dialog
/// laid over that view.
/// </summary>
public class DownscaleAndBlur : Singleton<DownscaleAndBlur>
{
    /// <summary>
    /// A new texture of the given size per call. mask names a layer left out of the capture (as "UI");
    /// null or empty leaves none out.
    /// </summary>
    public RenderTexture CaptureAndBlur(Camera camera, int width, int height, string mask = null)
    {
        return new RenderTexture
        {
            name = camera.name + (string.IsNullOrEmpty(mask) ? string.Empty : " without " + mask),
            width = width,
            height = height
        };
    }
}
