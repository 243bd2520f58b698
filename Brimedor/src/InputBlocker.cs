/*
 * Counts requests to block input and toggles a Blocker object to match. The blocker is active
 * while at least one AddBlocker lacks a matching RemoveBlocker; for example, two adds and one
 * remove leave it on.
 */
using UnityEngine;

public class InputBlocker : Singleton<InputBlocker>
{
    public GameObject Blocker;
    private int nrOfBlockings = 0;

    public bool IsOn
    {
        get { return this.Blocker.gameObject.activeSelf; }
    }

    protected override void Initialize()
    {
        SetupCurrentEventSystem();
    }

    private void SetupCurrentEventSystem()
    {
        // Looks up a child named Blocker when none was assigned.
        if (Blocker == null)
            Blocker = gameObject.FindGameObjectChild("Blocker");
    }

    public void AddBlocker()
    {
        nrOfBlockings++;

        if (nrOfBlockings > 0)
        {
            if (!IsOn)
                ForceBlockerActive(true);
        }

        ValidateBlockings();
    }

    public void RemoveBlocker()
    {
        nrOfBlockings--;

        if (nrOfBlockings <= 0)
        {
            if (IsOn)
                ForceBlockerActive(false);
        }

        ValidateBlockings();
    }

    public void ClearAllBlockers(bool postClearSetBlockerActive = false)
    {
        nrOfBlockings = 0;
        ForceBlockerActive(postClearSetBlockerActive);
    }

    private void ForceBlockerActive(bool active)
    {
        if (Blocker == null)
        {
            Log.Error("EventSystemHandler", "Blocker is null! returning!", null);
            return;
        }

        Blocker.gameObject.SetActive(active);
    }

    private void ValidateBlockings()
    {
        // A count below zero, from more removes than adds, resets to zero and turns the blocker
        // off.
        if (nrOfBlockings < 0)
        {
            ClearAllBlockers();
        }
    }
}
