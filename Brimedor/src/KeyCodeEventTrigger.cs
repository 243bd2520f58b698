/*
 * Invokes the configured event on the frame the chosen key is released, checked once per Update.
 */
using UnityEngine;
using UnityEngine.Events;

public class KeyCodeEventTrigger : MonoBehaviour
{
    [SerializeField]
    private KeyCode keyCode;

    [SerializeField]
    private UnityEvent trigger = new UnityEvent();

    public void Update()
    {
        if (Input.GetKeyUp(this.keyCode))
        {
            this.trigger.Invoke();
        }
    }
}
