/*
 * Animates a slider from its current value, or from zero, up to the chapter's current star count,
 * with chest markers placed at milestone star counts. UpdateValues stores both counts first,
 * because Reset sets the slider maximum and SetupChests positions chests from the available total.
 * With reset it rebuilds the chests and starts from zero. Update then eases the slider over the
 * given duration and stops once progress reaches 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChapterStarMeter : MonoBehaviour
{
    public GameObject ChestPrefab;
    public RectTransform ChestParent;
    public StarMeterMilestones[] starMeterMilestones;
    public Transform currentStarsLabel;
    public Transform currentStarsLabelFollowTarget;
    public Text currentStarsText;
    public Slider slider;

    private List<GameObject> chestsInMeter = new List<GameObject>();
    private int availableStarsInChapter;
    private int currentStarsInChapter;
    private float lerpDuration = 3f;
    private float time;
    private float start;
    public int Debug_NextCurrentStars = 8;

    public void Reset()
    {
        foreach (GameObject chest in chestsInMeter)
        {
            Destroy(chest);
        }
        chestsInMeter.Clear();
        start = 0;
        slider.maxValue = availableStarsInChapter;
        slider.value = 0;
        if (starMeterMilestones.Length > 0) SetupChests();
    }

    public void SetupChests()
    {
        for (int i = 0; i < starMeterMilestones.Length; i++)
        {
            var chest = Instantiate(ChestPrefab);
            chestsInMeter.Add(chest);

            chest.transform.SetParent(ChestParent);
            chest.GetComponent<ChestMarker>().SetChestSprite(starMeterMilestones[i].ChestSprite);
            chest.GetComponent<ChestMarker>().SetChestScale(starMeterMilestones[i].scale);

            RectTransform rt = chest.GetComponent<RectTransform>();
            // SetParent keeps world position, which can alter local scale, so the scale is set
            // back to 1 here.
            rt.localScale = new Vector3(1, 1, 1);
            // The float cast avoids integer division: with a 600-wide parent, 5 stars needed and
            // 20 available, the chest sits 150 units in.
            float widthOfParentToMove = ChestParent.rect.width * ((float)starMeterMilestones[i].starsNeeded / availableStarsInChapter);
            rt.anchoredPosition3D = new Vector3(widthOfParentToMove, 0, 0);
        }
    }

    public void UpdateValues(int currentStars, int availableStars, bool reset, float duration)
    {
        currentStarsInChapter = currentStars;
        availableStarsInChapter = availableStars;

        if (reset)
        {
            Reset();
            start = 0;
        }
        else
        {
            start = slider.value;
        }

        lerpDuration = duration;
        time = 0;
        currentStarsLabel.position = currentStarsLabelFollowTarget.position;
    }

    void Update()
    {
        // Exact comparison works because progress is clamped to exactly 1 below, which ends the
        // animation.
        if (time == 1)
            return;

        if (time < 1)
            time += Time.deltaTime / lerpDuration;
        if (time > 1)
            time = 1;

        slider.value = Mathf.Lerp(start, currentStarsInChapter, time);
        // Shows whole stars, floored, while the slider moves.
        currentStarsText.text = "" + Mathf.FloorToInt(slider.value);
        currentStarsLabel.position = currentStarsLabelFollowTarget.position;
    }

    [System.Serializable]
    public class StarMeterMilestones
    {
        public Sprite ChestSprite;
        public int starsNeeded;
        public float scale;
    }
}
