/*
 * Looks up chest prefabs by graphic id through the single registry instance, returning null when
 * no instance exists.
 */
using UnityEngine;

public class ChestSpriteRegistry : Singleton<ChestSpriteRegistry>
{
	public GameObject missingPrefab;
	// Raw chest prefabs without data
    public GameObject[] chestPrefabs;

	public static GameObject GetChestPrefab(int graphicId)
	{
		if (!Singleton<ChestSpriteRegistry>.HasInstance()) {
			return null;
		}
		// An id at or past the end, such as 4 with four prefabs, gets the placeholder prefab
		// instead.
		if (graphicId >= Singleton<ChestSpriteRegistry>.Instance.chestPrefabs.Length) {
			Debug.Log("No chest graphic for id: " + graphicId);
			return Singleton<ChestSpriteRegistry>.Instance.missingPrefab;
		}
		return Singleton<ChestSpriteRegistry>.Instance.chestPrefabs[graphicId];
	}
}
