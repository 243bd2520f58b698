/*
 * Attaches a pooled health bar and, for trolls only, a pooled ability cooldown widget under the
 * content transform, and keeps the HUD at the unit's HealthbarPoint every frame.
 */
using UnityEngine;

namespace Brimedor
{
	public class UnitHud : BehaviourExt 
	{
		[SerializeField]
		private GameObject healthbarPrefab;

		[SerializeField]
		private GameObject abilityCooldownPrefab;

		[SerializeField]
		private Transform content;

		[HideInInspector]
		public Unit Unit;

		Healthbar healthbar;
		AbilityCooldown cooldown;

		public void CreateHealthbar()
		{
			var gameObject = PoolService.Get(healthbarPrefab, content,  Vector2.zero, Quaternion.identity, Vector3.one);
			healthbar = gameObject.GetComponent<Healthbar> ();
			healthbar.Unit = Unit;
		}

		void Update()
		{
			// Reads Unit every frame, so Unit must be assigned before this component updates.
			Transform.position = Unit.HealthbarPoint.position;
		}

		public void CreateCooldown()
		{
			// A non-troll unit only logs an error, and no cooldown widget is created.
			if(Unit is Troll)
			{
				var gameObject = PoolService.Get(abilityCooldownPrefab, content,  Vector2.zero, Quaternion.identity, Vector3.one);
				cooldown = gameObject.GetComponent<AbilityCooldown> ();
				cooldown.Troll = (Troll)Unit;
			}
			else
			{
				Log.Error ("GameOverlay", "Trying to create cooldown bar on non-troll unit");
			}
		}

		public void DestroyHealthbar()
		{
			// Returns the bar to the pool under the same prefab it was taken with; clearing the
			// field makes repeated calls do nothing.
			if(healthbar != null)
			{
				PoolService.Put (healthbarPrefab, healthbar.GameObject);
				healthbar = null;
			}
		}

		public void DestroyCooldown()
		{
			if(cooldown != null)
			{
				PoolService.Put (abilityCooldownPrefab, cooldown.GameObject);
				cooldown = null;
			}
		}

	}
}
