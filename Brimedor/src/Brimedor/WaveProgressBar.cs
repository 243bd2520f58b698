/*
 * Drives the wave timer bar. StartStage resets the slider and places one pooled marker per
 * milestone. UpdateWaveProgressBar moves the slider and shows the remaining time as mm:ss.
 * RemoveLastMarker hides the markers one at a time in milestone order, and EndStage returns them
 * all to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor {
    public class WaveProgressBar : Singleton<WaveProgressBar> {
        [SerializeField]
        private Slider waveProgressBar;

        [SerializeField]
        private Text waveProgressText;

        [SerializeField]
        private GameObject markerPrefab;

        [SerializeField]
        private RectTransform fillArea;

        private int currentMarker;
        private readonly List<GameObject> spawnedMarkers = new List<GameObject>();

        private bool progressBarActive = true;
        private bool textVisible = true;

        public void Hide() {
            this.waveProgressBar.gameObject.SetActive(false);
        }

        public void Show() {
            this.waveProgressBar.gameObject.SetActive(true);
        }

        public void StartStage(List<float> milestones, float totalTime) {
            this.waveProgressBar.value = 0;
            this.currentMarker = 0;
            float fillAreaWitdh = 490.0f;

            Vector2 markerPosition = Vector2.zero;
            for (int i = 0; i < milestones.Count; ++i) {
                GameObject spawnedMarker = PoolService.Get(this.markerPrefab, this.fillArea);
                this.spawnedMarkers.Add(spawnedMarker);
                // Each marker sits left of the anchor by the milestone's share of a fixed 490-unit
                // width: milestone 30 of a total of 120 gives x = -122.5.
                markerPosition.x = -1 * fillAreaWitdh * (milestones[i] / totalTime);
                spawnedMarker.GetComponent<RectTransform>().anchoredPosition = markerPosition;
            }
        }

        public void RemoveLastMarker() {
            // Hides the marker at currentMarker, following the order the milestones were given in,
            // then advances by one.
            GameObject marker = this.spawnedMarkers[this.currentMarker];
            if (marker != null) {
                marker.SetActive(false);
            }
            ++this.currentMarker;
        }

        public void EndStage() {
            PoolService.PutAndClear(this.markerPrefab, this.spawnedMarkers);
        }

        public void UpdateWaveProgressBar(float time, float totalTime) {
            if (this.progressBarActive && this.textVisible) {
                // Once time reaches totalTime, the slider and text keep their last values.
                if (time < totalTime) {
                    this.waveProgressBar.value = time / totalTime;
                    this.waveProgressText.text = this.GetFormattedTime(totalTime - time);
                }
            }
        }

        private string GetFormattedTime(float time) {
            // Truncates to whole seconds: 125.7 gives 2 minutes and 5 seconds, shown as 02:05.
            int formattedMinutes = (int)(time / 60);
            int formattedSeconds = ((int)time) - formattedMinutes * 60;
            return (formattedMinutes < 10 ? "0" : string.Empty) + formattedMinutes + ":" + (formattedSeconds < 10 ? "0" : string.Empty) + formattedSeconds;
        }
    }
}
