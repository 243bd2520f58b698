/*
 * Quits the application when a click message calls OnClick.
 */
using UnityEngine;

using Brimedor;

public class Quit : MonoBehaviour 
{
   void OnClick()
    {
        Application.Quit();
    }
}
