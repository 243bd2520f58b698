/*
 * A MonoBehaviour whose constructor, Start and Update all have empty bodies.
 */
using System;
using Brimedor;
using UnityEngine;
using Random = UnityEngine.Random;

internal class ThomasTest : MonoBehaviour
{
    public ThomasTest()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
