/*
 * Debug panel that builds and plays a generated level. Start fills the preset dropdown from the
 * presets asset and applies the first preset. Choosing a preset copies its enemy level, difficulty
 * and five template names into the input fields and the UITemplatePanel. Play fades the game out,
 * builds a LevelRule from those fields and the selected templates, and generates the level. It
 * then loads army selection with that level and switches the debug popup to its Campaign tab when
 * one exists.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

using Brimedor.Debug;

using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

using Button = UnityEngine.UI.Button;

public class UIGenerateLevelPanel : MonoBehaviour
{
    #region Fields

    [SerializeField]
    [UsedImplicitly]
    UITemplatePanel templatePanel;

    [SerializeField]
    [UsedImplicitly]
    private InputField enemyLevelInputField;

    [SerializeField]
    [UsedImplicitly]
    private InputField difficultyInputField;

    [SerializeField]
    [UsedImplicitly]
    Dropdown presetDropdown;

    [SerializeField]
    [UsedImplicitly]
    GenerateLevelPresets presets;

    [SerializeField]
    [UsedImplicitly]
    FSMState offState;

    #endregion

    [UsedImplicitly]
    void Start()
    {
        // Cleared before the null check, so the dropdown is left empty when no presets asset is
        // set.
        this.presetDropdown.ClearOptions();
        if (presets == null)
        {
            return;
        }
        List<string> presetNames = presets.Presets.Select(preset => preset.Name).ToList();
        this.presetDropdown.AddOptions(presetNames);

        this.presetDropdown.onValueChanged.AddListener(PresetValueChanged);
        // Adding the listener does not invoke it, so the first preset is applied here; dropdown
        // indexes match Presets order because the options were built from it in order.
        PresetValueChanged(0);
    }

    void PresetValueChanged(int index)
    {
        if (presets == null)
        {
            return;
        }
        GenerateLevelPresets.Preset preset = presets.Presets[index];
        this.enemyLevelInputField.text = preset.EnemyLevel.ToString();
        this.difficultyInputField.text = preset.Difficulty.ToString();
        this.templatePanel.ZoneTemplate = preset.ZoneTemplate;
        this.templatePanel.ModeTemplate = preset.ModeTemplate;
        this.templatePanel.LootTemplate = preset.LootTemplate;
        this.templatePanel.Tweak1Template = preset.Tweak1Template;
        this.templatePanel.Tweak2Template = preset.Tweak2Template;
    }

    public void Play()
    {
        StartCoroutine(OpenArmySelection());
    }

    System.Collections.IEnumerator OpenArmySelection()
    {
        // Waits for what HideGame yields before the level is built and loaded.
        yield return Singleton<FadeToBlack>.Instance.HideGame();

        LevelRule level = CreateLevelRule();
        GeneratedLevel generatedLevel = Singleton<Templates>.Instance.GenerateLevel(level, 0);

        Brimedor.SceneService.LoadArmySelection(generatedLevel, null, null);

        if (Singleton<DebugPopup>.HasInstance())
        {
            Singleton<DebugPopup>.Instance.Toggle(DebugPopup.TabIndex.Campaign);
        }
    }

    LevelRule CreateLevelRule()
    {
        // A failed parse leaves 0: "12" gives 12, while "" or "abc" gives 0.
        int.TryParse(this.enemyLevelInputField.text, out int enemyLevel);
        int.TryParse(this.difficultyInputField.text, out int difficulty);
        var rule = new LevelRule
        {
            Name = "GeneratedLevel",
            EnemyLevel = enemyLevel,
            Difficulty = difficulty,
            Templates = this.templatePanel.SelectedTemplates,
            Type = LevelType.Debug
        };
        return rule;
    }
}
