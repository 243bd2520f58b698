/*
 * Builds five template dropdowns, for zone, mode, loot and two tweak slots, from a prefab whenever
 * the rules change while the panel is enabled. Each rebuild destroys all children and creates
 * fresh combo boxes, so earlier selections are lost and every box starts with no template chosen.
 * The named properties read and write each box's template by name. SelectedTemplates gathers the
 * non-empty choices, and a change in any box raises OnSelectedTemplateChanged.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITemplatePanel : MonoBehaviour
{
    #region Fields

    [SerializeField]
    GameObject dropdownPrefab;

    UILayerComboBox zoneInput;
    UILayerComboBox modeInput;
    UILayerComboBox lootInput;
    UILayerComboBox tweak1Input;
    UILayerComboBox tweak2Input;

    /// <summary>
    /// Filled in creation order, which is the order of SelectedTemplates.
    /// </summary>
    List<UILayerComboBox> dropdowns = new List<UILayerComboBox>();

    public UnityEvent OnSelectedTemplateChanged = new UnityEvent();

    #endregion

    /// <summary>
    /// The inputs are only assigned in UpdateList, so these accessors rely on it having run.
    /// </summary>
    public string ZoneTemplate
    {
        get { return this.zoneInput.TemplateName; }
        set { this.zoneInput.TemplateName = value; }
    }

    public string ModeTemplate
    {
        get { return modeInput.TemplateName; }
        set { modeInput.TemplateName = value; }
    }

    public string LootTemplate
    {
        get { return lootInput.TemplateName; }
        set { lootInput.TemplateName = value; }
    }

    public string Tweak1Template
    {
        get { return tweak1Input.TemplateName; }
        set { tweak1Input.TemplateName = value; }
    }

    public string Tweak2Template
    {
        get { return tweak2Input.TemplateName; }
        set { tweak2Input.TemplateName = value; }
    }

    public void OnEnable()
    {
        Rules.AddRulesChangedListener(UpdateList, true);
    }

    public void OnDisable()
    {
        Rules.DeregisterRulesChangedListener(UpdateList);
    }

    void UpdateList()
    {
        // Every child under this transform is destroyed, not only earlier dropdowns.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Transform child = this.transform.GetChild(i);
            Destroy(child.gameObject);
        }
        this.dropdowns.Clear();

        zoneInput = CreateLayerDropdown(TemplateLayer.Zone);
        modeInput = CreateLayerDropdown(TemplateLayer.Mode);
        lootInput = CreateLayerDropdown(TemplateLayer.Loot);
        tweak1Input = CreateLayerDropdown(TemplateLayer.Tweak);
        // Both tweak boxes use the Tweak layer and so offer the same list.
        tweak2Input = CreateLayerDropdown(TemplateLayer.Tweak);
    }

    UILayerComboBox CreateLayerDropdown(TrollsModel.Rules.TemplateLayer layer)
    {
        GameObject gameObject = this.transform.InstantiateChild(this.dropdownPrefab);
        UILayerComboBox comboBox = gameObject.AddComponent<UILayerComboBox>();
        // Reset binds the dropdown and label before Layer fills them.
        comboBox.Reset();
        comboBox.Dropdown.onValueChanged.AddListener((int s) => this.OnSelectedTemplateChanged.Invoke());
        comboBox.Layer = layer;
        this.dropdowns.Add(comboBox);
        return comboBox;
    }

    public List<string> SelectedTemplates
    {
        get
        {
            // Boxes left at the sentinel or with no options give null and are skipped: zone A,
            // mode empty, loot B and tweak C give A, B, C.
            return this.dropdowns
                .Where(comboBox => comboBox.TemplateName != null)
                .Select(comboBox => comboBox.TemplateName)
                .ToList();
        }
    }
}
