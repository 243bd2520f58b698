/*
 * Builds and animates the score breakdown shown after a league attempt. Initialize clears earlier
 * rows through Deactivate, resets the timer to Duration and calls SetStartValues. SetStartValues
 * clones the small or large template row under scoreParent for each line and adds separators and a
 * total row. UpdateCounters is polled to lerp animated rows from startValue to destinationValue,
 * sum the rows flagged includeInTotal, play a sound when that sum changes and toggle the
 * new-highscore marker. JumpToTargetValues shows every final value at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeagueResultPanel : MonoBehaviour
{
    /// <summary>
    /// Serializable so the two templates can be set in the inspector; the hidden fields are filled
    /// per clone at runtime.
    /// </summary>
    [Serializable]
    public class ScoreEntry
    {
        public GameObject gameObject;
        public Text label;
        public Text value;

        [HideInInspector]
        public bool animated;
        [HideInInspector]
        public int startValue;
        [HideInInspector]
        public int destinationValue;
        [HideInInspector]
        public bool includeInTotal;

        /// <summary>
        /// Wraps an already cloned row: it activates it and looks up the child Texts named "Label"
        /// and "Value". None of this entry's own field values are copied.
        /// </summary>
        public ScoreEntry Instantiate(GameObject copy)
        {
            var obj = new LeagueResultPanel.ScoreEntry();
            obj.gameObject = copy;
            obj.gameObject.SetActive(true);
            obj.label = obj.gameObject.transform.Find("Label").GetComponent<Text>();
            obj.value = obj.gameObject.transform.Find("Value").GetComponent<Text>();
            return obj;
        }

        public void Set(string lavel, int value)
        {
            this.label.text = lavel;
            this.value.text = value.ToString();
        }

        public void Set(int value)
        {
            this.value.text = value.ToString();
        }
    }

    public VerticalLayoutGroup scoreParent;
    public ScoreEntry SmallScore;
    public ScoreEntry LargeScore;

    public GameObject Separator;
    public GameObject Separator2;
    public GameObject NewHighscore;

    private float timer;
    private bool paused;
    /// <summary>
    /// The animation length is the time bonus times 0.001, clamped to 0 to 4 seconds. For example,
    /// TimeScore 2500 gives 2.5 s and 6000 gives 4 s.
    /// </summary>
    private float Duration { get { return Mathf.Clamp(StageStats.Instance.TimeScore * 0.001f, 0f, 4f); } }

    #region Public properties
    public bool IncludePreviousDays = false;
    public bool IncludeTimebonus = false;
    public bool IncludePreviousDaysInTotal = false;
    #endregion

    #region Sound constants
    private const string scoreAddSound = "Village/GainGem";
    #endregion


    /// <summary>
    /// Reset to -1 in Initialize, so the first counting pass differs from any non-negative sum and
    /// plays the sound.
    /// </summary>
    int lastScoreValue;

    List<ScoreEntry> scoreEntries;

    ScoreEntry totalScore;

    private bool isInitialized = false;

    /// <summary>
    /// True once the timer reaches zero or below, and immediately after Initialize when Duration is
    /// 0.
    /// </summary>
    public bool IsComplete()
    {
        return timer <= 0f;
    }

    public bool IsPaused()
    {
        return paused;
    }

    public void Initialize()
    {
        // Re-initializing destroys the previous clones first so rows do not pile up under
        // scoreParent.
        if (isInitialized)
            Deactivate();

        scoreEntries = new List<ScoreEntry>();

        SmallScore.gameObject.SetActive(false);
        LargeScore.gameObject.SetActive(false);
        Separator.SetActive(false);
        Separator2.SetActive(false);
        NewHighscore.SetActive(false);

        lastScoreValue = -1;
        timer = Duration;
        SetStartValues();
        isInitialized = true;
    }

    public void Deactivate()
    {
        if (scoreEntries != null)
        {
            foreach (var entry in scoreEntries)
            {
                Destroy(entry.gameObject);
            }
        }
        if (totalScore != null)
        {
            Destroy(totalScore.gameObject);
            totalScore = null;
        }

        SmallScore.gameObject.SetActive(false);
        LargeScore.gameObject.SetActive(false);
        Separator.SetActive(false);
        Separator2.SetActive(false);
        NewHighscore.SetActive(false);

        isInitialized = false;
    }


    private void SetStartValues()
    {
        int total = 0;

        bool hasScoreEntries = false;
        // WeeklyPoints is indexed by zero-based day. Today's slot becomes an uncounted "today" row
        // only when an earlier best exists; other days with points become "day i+1" rows.
        if (IncludePreviousDays && League.Me.WeeklyPoints != null)
        {
            for (int i = 0; i < League.Me.WeeklyPoints.Length; ++i)
            {
                if (League.CurrentLeagueDay == i &&
                    Singleton<League>.Instance.PreviousDifficulty > 0 &&
                    League.Me.WeeklyPoints[i] > 0)
                {
                    Separator2.transform.SetAsLastSibling();
                    Separator2.SetActive(true);
                    // The earlier best gets the large row when it beats this attempt.
                    if (Singleton<League>.Instance.PreviousDifficulty > StageStats.Instance.Level.Difficulty)
                    {
                        AddLargeEntry(Polyglot.Localization.Get("LEAGUE_TODAY"), Singleton<League>.Instance.PreviousDifficulty, includeInTotal: false);
                    }
                    else
                    {
                        AddSmallEntry(Polyglot.Localization.Get("LEAGUE_TODAY"), Singleton<League>.Instance.PreviousDifficulty, includeInTotal: false);
                    }
                    hasScoreEntries = true;
                }
                else if (League.Me.WeeklyPoints[i] > 0)
                {
                    total += AddSmallEntry(string.Format(Polyglot.Localization.Get("LEAGUE_DAY"), i + 1), League.Me.WeeklyPoints[i], includeInTotal: IncludePreviousDaysInTotal);
                    hasScoreEntries = true;
                }
            }
        }

        // If today's earlier best beats this attempt, it is the large counted row and this attempt
        // is a small uncounted row. Otherwise this attempt is the large row, counting up from the
        // earlier best, for example from 800 to 1200.
        if (Singleton<League>.Instance.PreviousDifficulty > StageStats.Instance.Level.Difficulty)
        {
            AddLargeEntry(Polyglot.Localization.Get("LEAGUE_TODAY"), Singleton<League>.Instance.PreviousDifficulty, includeInTotal: true);
            AddSmallEntry(Polyglot.Localization.Get("LEAGUE_ATTEMPT"), StageStats.Instance.Level.Difficulty, includeInTotal: false);
            total += Singleton<League>.Instance.PreviousDifficulty;

        }
        else
        {
            if (Singleton<League>.Instance.PreviousDifficulty > 0)
            {
                AddSmallEntry(Polyglot.Localization.Get("LEAGUE_TODAY"), Singleton<League>.Instance.PreviousDifficulty, includeInTotal: false);
            }
            // Because the row is animated, AddEntry returns animateFrom, so the starting total
            // holds the earlier best, not the new score.
            total += AddLargeEntry(Polyglot.Localization.Get("LEAGUE_ATTEMPT"), StageStats.Instance.Level.Difficulty, animated: true, animateFrom: Singleton<League>.Instance.PreviousDifficulty);
        }


        if (IncludeTimebonus)
        {
            // This row animates from 0, so it adds 0 to the starting total and only grows in the
            // live total.
            total += AddSmallEntry("GAME_OBJECTIVE_TIME", StageStats.Instance.TimeScore, animated: true, includeInTotal: true);
            hasScoreEntries = true;
        }

        // Add total
        if (hasScoreEntries)
        {
            Separator.transform.SetAsLastSibling();
            Separator.SetActive(true);

            // Cloned from the large template but wrapped through SmallScore, which only reads the
            // clone's child texts. It is not in scoreEntries, so the counting loops never add it
            // to itself.
            totalScore = SmallScore.Instantiate(Instantiate(LargeScore.gameObject, scoreParent.transform));
            totalScore.animated = false;
            totalScore.includeInTotal = false;
            totalScore.Set("TOTAL", total);
            totalScore.startValue = total;
            totalScore.destinationValue = total;
        }

        NewHighscore.transform.SetAsLastSibling();
        // Compared against the earlier best using the starting total; UpdateCounters and
        // JumpToTargetValues re-check it with later sums.
        NewHighscore.SetActive(total > Singleton<League>.Instance.PreviousDifficulty);
    }

    public void UpdateCounters()
    {
        if (!isInitialized)
            return;

        if (paused)
        {
            return;
        }

        // The timer only decreases while at or above zero, so this pass usually keeps running
        // every frame with the lerp held at 1. It stops only if a single frame carries the timer
        // to -1 or below.
        if (timer > -1f)
        {
            int total = 0;
            foreach (var entry in scoreEntries)
            {
                if (entry.animated)
                {
                    // For example, start 800, destination 1200 and half the duration elapsed gives
                    // 1000; the int cast truncates.
                    int value = (int)Mathf.Lerp(entry.startValue, entry.destinationValue, timeLerp());
                    entry.Set(value);
                    if (entry.includeInTotal)
                    {
                        total += value;
                    }
                }
                else if (entry.includeInTotal)
                {
                    total += entry.destinationValue;
                }
            }

            // The sound plays only on frames where the summed total changed.
            if (lastScoreValue != total)
            {
                Singleton<Brimedor.Sound>.Instance.Play(scoreAddSound);
            }

            lastScoreValue = total;
            if (totalScore != null)
            {
                totalScore.Set(total);
            }
            NewHighscore.SetActive(total > Singleton<League>.Instance.PreviousDifficulty);
        }

        if (timer >= 0f)
        {
            timer -= Time.deltaTime;
        }
    }

    private float timeLerp()
    {
        // Elapsed time, with a negative timer counted as none left. A Duration of 0 returns 1 at
        // the first check, and otherwise the result is the elapsed fraction between 0 and 1.
        float lerp = Duration - Mathf.Max(0f, timer);
        if (lerp >= Duration)
        {
            return 1f;
        }
        if (lerp <= 0f)
        {
            return 0f;
        }
        return lerp / Duration;
    }

    private int AddSmallEntry(string label, int value, bool animated = false, bool includeInTotal = true, int animateFrom = 0)
    {
        var entry = SmallScore.Instantiate(Instantiate(SmallScore.gameObject, scoreParent.transform));
        return AddEntry(entry, label, value, animated, includeInTotal, animateFrom);
    }

    private int AddLargeEntry(string label, int value, bool animated = false, bool includeInTotal = true, int animateFrom = 0)
    {
        var entry = LargeScore.Instantiate(Instantiate(LargeScore.gameObject, scoreParent.transform));
        return AddEntry(entry, label, value, animated, includeInTotal, animateFrom);
    }

    /// <summary>
    /// An animated row first shows animateFrom. The return value is what the row shows now, which
    /// SetStartValues adds into its starting total.
    /// </summary>
    private int AddEntry(ScoreEntry entry, string label, int value, bool animated, bool includeInTotal, int animateFrom = 0)
    {
        entry.animated = animated;
        entry.includeInTotal = includeInTotal;
        entry.Set(label, entry.animated ? animateFrom : value);
        entry.startValue = animateFrom;
        entry.destinationValue = value;
        scoreEntries.Add(entry);

        return entry.animated ? animateFrom : entry.destinationValue;
    }


    /// <summary>
    /// Skips the animation by showing every row's final value and summing those flagged
    /// includeInTotal. The timer is left as is, so later UpdateCounters calls can still rewrite
    /// animated rows.
    /// </summary>
    public void JumpToTargetValues()
    {
        int total = 0;
        foreach (var entry in scoreEntries)
        {
            entry.Set(entry.destinationValue);
            if (entry.includeInTotal)
            {
                total += entry.destinationValue;
            }
        }

        if (totalScore != null)
        {
            totalScore.Set(total);
        }
        NewHighscore.SetActive(total > Singleton<League>.Instance.PreviousDifficulty);
    }
}
