/*
 * Collects debug analytics lines and distinct estimated-cost names in static lists shared by every
 * instance. UpdateLayout rebuilds the panel from them, showing the cost count, two setting toggles
 * and each line labelled by its index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.Debug
{
  public class DebugAnalyticsPanel : AbstractDebugComponentPanel<DebugAnalyticsPanel>
  {
    public static List<string> DebugAnalytics = new List<string>();
    public static List<string> EstimatedAnalyticsCost = new List<string>(20);

    protected override void CreateComponents()
    {
      UpdateLayout();
      Initialized = false;
    }

    private void UpdateLayout()
    {
      anayticsCost.Value = EstimatedAnalyticsCost.Count;

      // Existing items are removed first so that a rebuild does not duplicate them.
      DestroyItems();
      
      AddSettingsToggle("Show Winrate", "Winrates");
      AddSettingsToggle("Show StarCounts", "StarCounts");
      AddSeparator();

      for (var i = 0; i < DebugAnalytics.Count; i ++)
      {
        var analytics = DebugAnalytics[i];
       AddLabel(string.Format("{0}", i), analytics);
      }
    }

    public static void Add(string s)
    {
      DebugAnalytics.Add(s);
    }

    /// <summary>
    /// Names are deduplicated, so the displayed cost is the number of distinct names.
    /// </summary>
    public static void AddEstimatedCost(string eventName)
    {
      if (!EstimatedAnalyticsCost.Contains(eventName))
      {
        EstimatedAnalyticsCost.Add(eventName);
      }
    }

    /// <summary>
    /// String values are counted by their value and others by parameter name: ("level", "forest")
    /// adds "forest", while ("level", 3) adds "level".
    /// </summary>
    public static void AddEstimatedCost(string parameterName, object value)
    {
      if (value is string)
      {
        AddEstimatedCost(value as string);  
      }
      else
      {
        AddEstimatedCost(parameterName);
      }
      
    }

    [SerializeField]
    private IntLabel anayticsCost;
  }
}
