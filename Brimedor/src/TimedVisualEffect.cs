/*
 * Activates a visual effect, waits a serialized delay, restarts and plays its particle systems for
 * a serialized duration, then clears them and either returns the object to the pool or destroys
 * it.
 */
using System.Collections;
using UnityEngine;

public class TimedVisualEffect : BaseVisualEffect
{
	[SerializeField]
	private float delay;
	[SerializeField]
	private float duration;
	#region implementation abstract members of BaseVisualEffect
	public override void Create()
	{
		base.Create();
		gameObject.SetActive(true);
		StartCoroutine(WaitDuration());
	}
	private IEnumerator WaitDuration()
	{
		yield return new WaitForSeconds(delay);

		for (int X=0; X<particleSystems.Length; X++)
		{
			// Simulating zero time with restart resets each system before it plays.
			particleSystems[X].Simulate (0, false, true);
			particleSystems[X].Play(false);
		}

		yield return new WaitForSeconds(duration);

		for (int X=0; X<particleSystems.Length; X++)
		{
			particleSystems[X].Clear();
			particleSystems[X].Stop(false);
		}

		if (Pooled)
		{
			if(prefab == null)
			{
				Log.ErrorNullRef("VisualEffect", "prefab in " + this, this);
				yield break;
			}
			PoolService.PutVisual(this);
			gameObject.SetActive(false);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	#endregion
}
