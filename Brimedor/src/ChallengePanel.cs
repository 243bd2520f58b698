/*
 * Shows a dialog listing challenges, built from pooled entry, separator and subtitle objects under
 * one content transform. Opening registers UpdateList for rule changes and builds the list, and
 * closing deregisters it. Each rebuild first returns every pooled object, then lists unlocked
 * challenges in their original order, followed by a separator, a subtitle and the locked ones.
 * Challenges marked ComingSoon are skipped, and a counter shows completed against all challenges.
 */
using System.Collections.Generic;
using Brimedor;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

public class ChallengePanel : StateDialogSingleton<ChallengePanel>
{
    [SerializeField]
    LocalizedText title;

    [SerializeField]
    GameObject entryPrefab;
    [SerializeField]
    GameObject separatorPrefab;
    [SerializeField]
    GameObject subtitlePrefab;
    [SerializeField]
    Transform entryContent;

    [SerializeField]
    Text completedChallanges;

    List<GameObject> entriesGO = new List<GameObject>();
    List<GameObject> separators = new List<GameObject>(3);
    List<GameObject> titles = new List<GameObject>(3);

    readonly List<ChallengeEntry> entries = new List<ChallengeEntry>();

    protected override void Initialize()
    {
        base.Initialize();
        title.Key = "CHALLENGES_TITLE";
    }

    protected override void Open()
    {
        // The listener is registered before the base open runs, so rule changes from then on
        // rebuild the list.
        Rules.AddRulesChangedListener(UpdateList, false);
        base.Open();

        if (UIStack.Stack.GetContext(Scene.State) != null)
        {
            // When the UI stack has a context for the state scene, it is used as a RenderTexture
            // for the dialog background.
            dialogPanel.Background.texture = UIStack.Stack.GetContext(Scene.State) as RenderTexture;
        }

        UpdateList();
    }

    void DeleteAll()
    {
        PoolService.PutAndClear(entryPrefab, entriesGO);
        PoolService.PutAndClear(separatorPrefab, separators);
        PoolService.PutAndClear(subtitlePrefab, titles);
    }

    void UpdateList()
    {
        // Pooled objects go back to the pool before rebuilding, so repeated rule changes do not
        // stack duplicate rows.
        DeleteAll();
        entries.Clear();

        List<Challenges.Challenge> challenges = Singleton<Challenges>.Instance.AllChallenges;

        List<Challenges.Challenge> locked = new List<Challenges.Challenge>();
        List<Challenges.Challenge> completed = new List<Challenges.Challenge>();

        for (int i = 0; i < challenges.Count; i++)
        {
            Challenges.Challenge c = challenges[i];
            if (c.ComingSoon)
            {
                continue;
            }

            // Completion is judged by the last entry in Stages, which must hold at least one
            // stage.
            Levels.Level lastStage = Levels.GetLevel(c.Stages[c.Stages.Count - 1]);

            if (c.IsLocked)
            {
                locked.Add(c);
            }
            else if (lastStage.Completed)
            {
                completed.Add(c);
                // Completed challenges stay in the main list, mixed with in-progress ones in
                // source order; they are only collected to be counted.
                AddChallengeEntry(c);
            }
            else
            {
                AddChallengeEntry(c);
            }
        }

        if (locked.Count > 0)
        {
            AddSeparator();
            AddSubtitle("CHALLENGES_LOCKED");

            for (int i = 0; i < locked.Count; i++)
            {
                AddChallengeEntry(locked[i]);
            }
        }

        // The total includes ComingSoon challenges. For example, 10 challenges with 2 coming soon
        // and 3 completed show "3/10".
        string s = string.Format("{0}/{1}", completed.Count, challenges.Count);

        completedChallanges.text = s;
    }

    void AddSeparator()
    {
        GameObject entry = PoolService.Get(separatorPrefab, entryContent);
        separators.Add(entry);
    }

    void AddSubtitle(string key)
    {
        GameObject entry = PoolService.Get(subtitlePrefab, entryContent);
        // The subtitle prefab keeps its LocalizedText on its first child.
        entry.transform.GetChild(0).GetComponent<LocalizedText>().Key = key;
        titles.Add(entry);
    }

    void AddChallengeEntry(Challenges.Challenge challenge)
    {
        GameObject entry = PoolService.Get(entryPrefab, entryContent);
        entry.SetActive(true);
        // Passing false keeps the pooled entry's local layout rather than its world position under
        // the content.
        entry.transform.SetParent(entryContent, false);
        entriesGO.Add(entry);

        ChallengeEntry ce = entry.GetComponent<ChallengeEntry>();
        ce.Challenge = challenge;
        ce.UpdateLayout();
        entries.Add(ce);

    }

    protected override void Close()
    {
        // This stops UpdateList from rebuilding the list while the panel is closed.
        Rules.DeregisterRulesChangedListener(UpdateList);
        base.Close();
    }
}
