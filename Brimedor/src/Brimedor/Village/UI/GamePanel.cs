/*
 * A panel that shows its content only while it is on top of the UI stack.
 */
using UnityEngine;

namespace Brimedor.Village.UI
{
	public class GamePanel : MonoBehaviour, IPanel
	{
		[SerializeField]
		private GameObject content;

		public void OnStackPositionChanged(bool onTopOfStack)
		{
			content.SetActive(onTopOfStack);
		}

		public GameObject Content
		{
			get	{ return content; }
		}
	}
}
