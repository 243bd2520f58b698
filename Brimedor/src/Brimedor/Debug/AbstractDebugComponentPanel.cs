/*
 * Base for debug panels. Subclasses build their controls in CreateComponents, and the helpers here
 * bind each button, slider or toggle to a named DebugPopup setting. Each control reads its
 * starting value from that setting and writes every change back to it.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Brimedor.Debug
{
  public abstract class AbstractDebugComponentPanel<T> : UGUIComponentPanel<T> where T : class 
  {
    [UsedImplicitly]
    public void OnEnable()
    {
    }

    public bool Initialized { get; protected set; }

    protected abstract void CreateComponents();

    protected void AddSettingsButton(string label, UnityAction action)
    {
      AddButton(string.Empty, label, action, true);
    }

    /// <summary>
    /// The slider always spans 0 to 1 and starts at the stored float value.
    /// </summary>
    protected void AddSettingsSlider(string label, string settingsName)
    {
      AddSlider(label, (value) => DebugPopup.SetValue(settingsName, value), DebugPopup.GetValue<float>(settingsName), 0f, 1f);
    }

   
    protected void AddSettingsToggle(string label, string settingsName)
    {
      AddToggle(label, value => DebugPopup.SetValue(settingsName, value), DebugPopup.GetValue<bool>(settingsName));
    }
  }
}
