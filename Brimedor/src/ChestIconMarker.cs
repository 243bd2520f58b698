/*
 * Shows a marker while there is a free wooden chest ticket, or a free gold chest ticket together
 * with a Warchief level of at least 10. It re-checks on every UI stack change and, only while no
 * chest is found, every checkDelay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChestIconMarker : MonoBehaviour
{
    public GameObject markerObject;
    public float checkDelay = 30.0f;

    private float timer = 0.0f;
    private bool hasChest = false;

    void Start()
    {
        UIStack.Stack.AddStackChangedListener(UpdateMarker);
    }

    void Update()
    {
        if (!hasChest)
        {
            // The timer starts at 0, so the first frame checks at once.
            if (timer > 0.0f)
            {
                timer -= Time.deltaTime;
                return;
            }
            else
            {
                UpdateMarker();
            }
        }
    }

    void UpdateMarker()
    {
        hasChest = ((Singleton<ServerTimers>.Instance.HasTickets("FreeWoodenChest")) || ((Singleton<ServerTimers>.Instance.HasTickets("FreeGoldChest")) && !(Warchief.WarchiefLevel < 10)));

        if (hasChest)
        {
            markerObject.SetActive(true);
        }
        else
        {
            markerObject.SetActive(false);
        }

        timer = checkDelay;
    }
}
