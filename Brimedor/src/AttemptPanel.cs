/*
 * Displays free and buyable attempts as two rows of gem holders built from one prefab under a
 * shared parent. SetupAttemptHolders rebuilds both rows, destroying earlier holders first.
 * SetCurrentAttempts stores the counts and lights the holders, so Initialize calls setup before
 * it. Lit holders fill each row from its end. Using an attempt turns off the first lit holder it
 * finds and plays that row's effect, and UseNextAttempt takes a free one while the stored free
 * count is above zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttemptPanel : MonoBehaviour
{
    public GameObject GemHolderPrefab;
    public Transform GemHolderParent;
    public Color BackgroundColor;
    private List<GemHolder> freeAttemptHolders;
    private List<GemHolder> buyableAttemptHolders;
    private int freeAttempts;
    private int buyableAttempts;

    public void Initialize(int maxFreeAttempts, int maxBuyableAttempts, int freeAttempts, int buyableAttempts)
    {
        SetupAttemptHolders(maxFreeAttempts, maxBuyableAttempts);
        SetCurrentAttempts(freeAttempts, buyableAttempts);
    }

    public void SetCurrentAttempts(int freeAttempts, int buyableAttempts = 0)
    {
        this.freeAttempts = freeAttempts;
        this.buyableAttempts = buyableAttempts;
        UpdateAttemptHolders();
    }

    private void UpdateAttemptHolders()
    {
        if (!freeAttemptHolders.IsNullOrEmpty())
        {
            for (int i = 0; i < freeAttemptHolders.Count; i++)
            {
                // Lights the last freeAttempts holders: with 5 holders and 2 free attempts, i >= 3
                // lights indices 3 and 4. A count at or above Count lights all of them, and zero
                // or less lights none.
                freeAttemptHolders[i].SetValue(i >= freeAttemptHolders.Count - freeAttempts, false, BackgroundColor);
            }
        }

        if (!buyableAttemptHolders.IsNullOrEmpty())
        {
            for (int i = 0; i < buyableAttemptHolders.Count; i++)
            {
                // Same rule as the free row, but passes true instead of false as the second
                // argument.
                buyableAttemptHolders[i].SetValue(i >= buyableAttemptHolders.Count - buyableAttempts, true, BackgroundColor);
            }
        }
    }

    public void SetupAttemptHolders(int maxFreeAttempts, int maxBuyableAttempts = 0)
    {
        RemoveOldAttempts();
        freeAttemptHolders = new List<GemHolder>();
        for (var i = 0; i < maxFreeAttempts; i++)
        {
            // The prefab must carry a GemHolder component; the holder is kept in the list so
            // RemoveOldAttempts can later destroy its GameObject.
            var instace = Instantiate(GemHolderPrefab, GemHolderParent).GetComponent<GemHolder>();
            freeAttemptHolders.Add(instace);
        }

        buyableAttemptHolders = new List<GemHolder>();
        for (var i = 0; i < maxBuyableAttempts; i++)
        {
            var instace = Instantiate(GemHolderPrefab, GemHolderParent).GetComponent<GemHolder>();
            buyableAttemptHolders.Add(instace);
        }
    }

    public void RemoveOldAttempts()
    {
        if (!freeAttemptHolders.IsNullOrEmpty())
        {
            for (var i = 0; i < freeAttemptHolders.Count; i++)
            {
                Destroy(freeAttemptHolders[i].gameObject);
            }

            freeAttemptHolders.Clear();
        }

        if (!buyableAttemptHolders.IsNullOrEmpty())
        {
            for (var i = 0; i < buyableAttemptHolders.Count; i++)
            {
                Destroy(buyableAttemptHolders[i].gameObject);
            }

            buyableAttemptHolders.Clear();
        }
    }

    public void UseNextAttempt()
    {
        // Chooses by the free count last passed to SetCurrentAttempts.
        if (freeAttempts > 0)
        {
            UseFreeAttempt();
        }
        else
        {
            UseBuyableAttempt();
        }
    }

    public void UseFreeAttempt()
    {
        if (freeAttemptHolders.IsNullOrEmpty())
        {
            return;
        }

        // Lit holders sit at the end of the row, so the first lit one found is the lowest index of
        // that block: with indices 3 and 4 lit, index 3 goes dark and 4 stays lit.
        foreach (var holder in freeAttemptHolders)
        {
            if (!holder.IsOn)
            {
                continue;
            }

            holder.SetValue(false, false, BackgroundColor);
            holder.PlayNormalUseFX();
            break;
        }
    }

    public void UseBuyableAttempt()
    {
        if (buyableAttemptHolders.IsNullOrEmpty())
        {
            return;
        }

        foreach (var holder in buyableAttemptHolders)
        {
            if (!holder.IsOn)
            {
                continue;
            }

            holder.SetValue(false, true, BackgroundColor);
            holder.PlayBuyableUseFX();
            break;
        }
    }
}
