/*
 * Finishes the current tutorial, then fades to black and loads the world map only in the fade
 * callback.
 */
using Brimedor;
using UnityEngine;
using UnityEngine.UI;

public class OpenWorldMap : MonoBehaviour
{
    public void OnClick()
    {
        Tutorials.FinishCurrentTutorial();
        SceneService.LoadSceneFadeToBlack(() => SceneService.LoadWorldmap(null));
    }
}
