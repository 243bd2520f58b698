/*
 * Fills the cheat panel with buttons that toggle the debug button panel and clear the save,
 * toggles bound to the FastSkip and SkipTutorials settings, and the serialized time-scale slider.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Debug
{
  public class DebugCheatPanel : AbstractDebugComponentPanel<DebugCheatPanel> {
    [SerializeField]
    private GameObject timeScaleSlider;

    protected override void CreateComponents()
    {
      AddSettingsButton("Toggle Debug Buttons", Singleton<DebugButtonPanel>.Instance.Toggle);
      AddSettingsButton("Clear Save Game", DebugLibrary.Reset);
      AddSettingsToggle("Fast Skip", "FastSkip");
      AddSettingsToggle("Skip All Tutorials", "SkipTutorials");
      AddItem("Time Scale", timeScaleSlider);
    }
  }
}
