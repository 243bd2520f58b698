/*
 * Destroys its game object once the animator's base layer reaches the state named
 * "AnimationFinished".
 */
using UnityEngine;

namespace Brimedor.Village.UI
{
	public class ConsumePotionAnimSelfDestruct : MonoBehaviour
	{
		[UnityEngine.SerializeField]
		private Animator animator;

		private void Update()
		{
			if (animator.GetCurrentAnimatorStateInfo(0).IsName("AnimationFinished"))
			{
				Destroy(gameObject);
			}
		}
	}
}
