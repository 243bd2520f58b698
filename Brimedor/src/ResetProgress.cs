/*
 * A button handler that clears saved progress through DebugLibrary.Reset, the same call the debug
 * panel's clear-progress button makes.
 */
using Brimedor.Debug;
using UnityEngine;

public class ResetProgress : MonoBehaviour
{
    public void OnClick()
    {
        DebugLibrary.Reset();
    }
}
