using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The badge on a sidebar button, with the count of things waiting behind it.
/// </summary>
public class SidebarMarker : MonoBehaviour
{
    [SerializeField]
    private Text count;

    /// <summary>
    /// Shows or hides the badge; a text given is shown as its count.
    /// </summary>
    public void SetActive(bool active, string text = null)
    {
        gameObject.SetActive(active);
        if (text != null && count != null)
        {
            count.text = text;
        }
    }
}
