/*
 * Holds a UFO prefab reference; Start and Update have empty bodies.
 */
using UnityEngine;

public class ChestRewardLanding : MonoBehaviour
{
    public GameObject UfoPrefab;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
