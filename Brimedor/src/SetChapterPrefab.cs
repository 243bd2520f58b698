/*
 * On Start, instantiates prefabs[tempSpawnID] inside this ScrollRect's viewport and makes it the
 * scroll content. It then hands the ScrollRect to every ScrollRectParallax below this object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class SetChapterPrefab : MonoBehaviour
{
    public int tempSpawnID;
    public GameObject[] prefabs;
    private ScrollRect thisScrollRect;

    void Start()
    {
        Setup(tempSpawnID);
    }

    public void Setup(int levelID)
    {
        thisScrollRect = GetComponent<ScrollRect>();

        // levelID indexes prefabs directly, so an out-of-range value throws.
        GameObject newPrefab = Instantiate(prefabs[levelID]);
        newPrefab.SetActive(true);
        newPrefab.transform.SetParent(thisScrollRect.viewport);
        (newPrefab.transform as RectTransform).anchoredPosition = Vector2.zero;
        newPrefab.transform.localPosition = new Vector3(newPrefab.transform.localPosition.x, newPrefab.transform.localPosition.y, 0);
        newPrefab.transform.localRotation = Quaternion.identity;
        newPrefab.transform.localScale = Vector3.one;
        thisScrollRect.content = newPrefab.transform as RectTransform;
        // Runs after parenting so parallax components inside the new prefab are included.
        foreach (ScrollRectParallax parallax in GetComponentsInChildren<ScrollRectParallax>())
        {
            parallax.ScrollRect = thisScrollRect;
        }
    }
}
