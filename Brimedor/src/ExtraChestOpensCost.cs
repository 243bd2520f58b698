/*
 * Each time it is enabled, shows the gem cost of extra chest opens, waiting one frame at a time
 * until the rules are loaded.
 */
using System.Collections;
using JetBrains.Annotations;
using TrollsModel;
using UnityEngine;
using UnityEngine.UI;

public class ExtraChestOpensCost : MonoBehaviour
{
	[SerializeField]
	private Text text;

	[UsedImplicitly]
	private void OnEnable()
	{
		StartCoroutine(UpdateCost());
	}

	private IEnumerator UpdateCost()
	{
		while (!Rules.IsLoaded)
		{
			yield return null;
		}

		text.text = Rules.Settings.ExtraChestOpensGemCost.ToString();
	}
}
