/*
 * Unity component declaring Awake, OnEnable, OnDisable and Start, which do nothing.
 */
using UnityEngine;

public class DebugLogLifecycle : MonoBehaviour
{
	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}
}
