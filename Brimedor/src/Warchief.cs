using JetBrains.Annotations;
using System;
using Brimedor.Db;
using UnityEngine;

/// <summary>
/// Our Warchief level, is defined automatically by our XP progress.
/// </summary>
public class Warchief : ServiceSingleton<Warchief>
{
    #region events

    /// <summary>
    /// Called when any xp has been applied to the warchief.
    /// </summary>
    public static event Action ExperienceChanged;

    #endregion

    #region properties

    /// <summary>
    /// Gets a value indicating whether the new warchief update has a level up that has not been handle by
    /// the UI yet.
    /// </summary>
    public static bool UnhandledLevelUp { get; private set; }

    /// <summary>
    /// Gets the amount of xp acquired in the last update from the server.
    /// </summary>
    public static int LastExperienceIncrease { get; private set; }

    #endregion

    #region public methods

    /// <summary>
    /// Called when the level up notification has been consumed by the UI system.
    /// </summary>
    public static void LevelUpDisplayed()
    {
        // Clears the flag and the last gain together so the same level-up is not shown twice.
        UnhandledLevelUp = false;
        LastExperienceIncrease = 0;
    }

    #endregion

    #region accessors

    /// <summary>
    /// Gets the current warchief's XP
    /// </summary>
    public static int WarchiefExperience
    {
        get { return currentWarchief != null ? currentWarchief.Experience : 0; }
    }

    /// <summary>
    /// Gets the current warchief's level.
    /// </summary>
    public static int WarchiefLevel
    {
        get { return currentWarchief != null ? currentWarchief.Level : 0; }
    }

    #endregion

    #region server updates

    /// <summary>
    /// Updates this singleton with the most recent update from the server.
    /// </summary>
    /// <param name="warchief">The warchief.</param>
    public static void UpdateFromServer([NotNull] DbWarchief warchief)
    {
        // Explicit check because the NotNull attribute is only a hint and does not stop a null at
        // run time.
        if(warchief == null)
        {
            throw new ArgumentNullException("warchief");
        }

        var triggerEvent = false;

        // The first update has no earlier state to compare, so it never flags a level-up or raises
        // ExperienceChanged.
        if(!firstTime)
        {
            UnhandledLevelUp = warchief.Level > currentWarchief.Level;
            // Clamped at zero, so a drop in experience reports 0, never a negative gain; e.g. 120
            // after 150 gives 0.
            LastExperienceIncrease = Mathf.Max(0, warchief.Experience - currentWarchief.Experience);
            // The event fires only when the experience value changes, not on every update.
            triggerEvent = warchief.Experience != currentWarchief.Experience;
        }

        // Stored before the event is raised, so listeners read the new level and experience.
        currentWarchief = warchief;
        firstTime = false;

        if(triggerEvent && ExperienceChanged != null)
        {
            ExperienceChanged();
        }
    }
    #endregion

    #region fields

    private static bool firstTime = true;
    private static DbWarchief currentWarchief;

    #endregion
}
