/*
 * On click, shows activatePanel and then hides deactivatePanel.
 */
using UnityEngine;

public class SwapPanel: MonoBehaviour 
{

    public GameObject deactivatePanel;
    public GameObject activatePanel;

    void OnClick()
    {
        activatePanel.SetActive(true);
        deactivatePanel.SetActive(false);
    }

}
