/*
 * Fills a scrolling leaderboard with pooled row instances, one per player in an already sorted
 * list, ranked from 1. The local player's row is duplicated in a separate MyAccountEntry.
 * LateUpdate keeps that entry at the row's position, clamped vertically between BottomLimiter and
 * TopLimiter, so it stays pinned at an edge when the row scrolls out of view. Close and each
 * rebuild first return every row to the pool. BackToTop animates the view to its top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static League;
using UnityEngine;
using UnityEngine.UI;

public class Scoreboard : MonoBehaviour {
    public GameObject LeaderboardEntryPrefab;
    public Transform LeaderboardEntryParent;
    public ScrollRect LeaderboardScrollRect;

    public LeaguePlayerEntry MyAccountEntry;
    public RectTransform TopLimiter;
    public RectTransform BottomLimiter;

    [SerializeField]
    public MegaImageValues MyAccountColorizing;

    [SerializeField]
    public MegaImageValues TierUpColorizing;

    [SerializeField]
    public MegaImageValues TierDownColorizing;

    [Serializable]
    public class MegaImageValues {
        public float OverbrightValue;
        public float DeColorValue;
        public Color TintColor = Color.white;

        public static MegaImageValues Default
        {
            get
            {
                return new MegaImageValues { DeColorValue = 0f, OverbrightValue = 0f, TintColor = Color.white };
            }
        }
    }

    /// <summary>
    /// Rows taken from the pool, kept so they can all be handed back together with PutAndClear.
    /// </summary>
    readonly List<LeaguePlayerEntry> players = new List<LeaguePlayerEntry>();
    RectTransform followEntry;

    float timer;
    float duration = 0.5f;
    
    void LateUpdate() {
        UpdateFollower();
    }

    void UpdateFollower() {
        if (followEntry == null) {
            return;
        }

        var followPosition = followEntry.transform.position;
        // Only y is clamped, so a row scrolled above TopLimiter leaves the pinned entry at the
        // limiter's height.
        followPosition = new Vector3(followPosition.x, Mathf.Clamp(followPosition.y,
                                                                   BottomLimiter.position.y,
                                                                   TopLimiter.position.y), followPosition.z);

		MyAccountEntry.RectTransform.position = followPosition;
    }

    public void Close() {
        MyAccountEntry.gameObject.SetActive(false);
        PoolService.PutAndClear(LeaderboardEntryPrefab, players);
    }

    public void CreateLeaguePlayers(List<LeaguePlayer> sortedLeaguePlayers) {
        MyAccountEntry.gameObject.SetActive(false);

        PoolService.PutAndClear(LeaderboardEntryPrefab, players);

        for (var i = 0; i < sortedLeaguePlayers.Count; i++) {
            // i + 1 makes ranks 1-based, so the first player in the list is rank 1.
            CreateLeaguePlayer(sortedLeaguePlayers[i], i + 1);
        }
    }

    private void CreateLeaguePlayer(LeaguePlayer leaguePlayer, int positionIndex) {
        MegaImageValues colorizing;

        if (leaguePlayer.Me) {
            colorizing = MyAccountColorizing;
			MyAccountEntry.Initialize(leaguePlayer, positionIndex, colorizing);
			MyAccountEntry.UpdateLayout();
        }
        else if (positionIndex < 3) {
            colorizing = TierUpColorizing;
        }
        else {
            colorizing = MegaImageValues.Default;
        }

        var newPlayer = PoolService.Get<LeaguePlayerEntry>(LeaderboardEntryPrefab, LeaderboardEntryParent);

        newPlayer.Initialize(leaguePlayer, positionIndex, colorizing);
        newPlayer.UpdateLayout();
        players.Add(newPlayer);

        // The pinned entry is shown only after UpdateFollower has placed it at the new row.
        if (leaguePlayer.Me) {
            followEntry = newPlayer.RectTransform;
            UpdateFollower();
			MyAccountEntry.gameObject.SetActive(true);
        }
    }

    public void BackToTop() {
        StartCoroutine(LerpToTop());
    }

    private IEnumerator LerpToTop() {
        // timer is a field, so starting BackToTop again resets the progress shared by every
        // running LerpToTop.
        timer = 0f;

        var fromPos = LeaderboardScrollRect.normalizedPosition;
        var toPos = new Vector2(fromPos.x, 1);

        // timer grows by deltaTime / duration, so with duration 0.5 the sweep to normalized y = 1,
        // the top, takes about half a second.
        while (timer < 1f) { 
            LeaderboardScrollRect.normalizedPosition = Vector2.Lerp(fromPos, toPos, timer);
            timer += Time.deltaTime / duration;

            yield return null;
        }
    }
}
