/*
 * A dropdown of level template names for one TemplateLayer. Setting Layer uses the layer's enum
 * name as the label's localization key. It also refills the options with a "<nothing>" entry
 * followed by every rule in Rules.LevelTemplates on that layer, and selects the first.
 * TemplateName reads and writes the selection by name, with the sentinel standing for null.
 * UITemplatePanel calls Reset, which binds the child Dropdown and the "Description Label" text,
 * right after adding the component.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Polyglot;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

public class UILayerComboBox : MonoBehaviour
{
    /// <summary>
    /// First option of every filled list; TemplateName reports it as null.
    /// </summary>
    const string EmptyName = "<nothing>";

    #region Fields

    [SerializeField]
    Dropdown dropdown;

    [SerializeField]
    LocalizedText layerNameText;

    TrollsModel.Rules.TemplateLayer layer;

    #endregion

    public Dropdown Dropdown
    {
        get { return dropdown; }
    }

    public void Reset()
    {
        this.dropdown = this.GetComponentInChildren<Dropdown>();
        this.layerNameText = this.transform.Find("Description Label").GetComponent<LocalizedText>();
    }
    public TrollsModel.Rules.TemplateLayer Layer
    {
        get
        {
            return this.layer;
        }
        set
        {
            this.layer = value;
            UpdateComboBox();
        }
    }

    public string TemplateName
    {
        get
        {
            // A layer with no templates leaves the options empty, so there is no selection to
            // read.
            if (this.dropdown.options.Count == 0)
            {
                return null;
            }

            string v = dropdown.options[dropdown.value].text;
            if (v == EmptyName)
            {
                return null;
            }
            return v;
        }
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                dropdown.value = 0;
                return;
            }
            // Exact text match, and the first match wins; an unknown name falls back to index 0,
            // the sentinel.
            int index = dropdown.options.FindIndex(option => option.text == value);
            if (index < 0)
            {
                dropdown.value = 0;
                return;
            }
            dropdown.value = index;
        }
    }

    void UpdateComboBox()
    {
        this.layerNameText.Key = Enum.GetName(typeof(TrollsModel.Rules.TemplateLayer), Layer);

        List<string> options = new List<string>();
        options.Add(EmptyName);
        options.AddRange(Rules.LevelTemplates.Values.Where(rule => rule.Layer == layer).Select(rule => rule.Name).ToList());

        dropdown.options.Clear();
        // Only the sentinel means the layer has no templates: the list stays empty, input is
        // disabled and the caption reads N/A.
        if (options.Count == 1)
        {
            this.dropdown.interactable = false;
            this.dropdown.captionText.text = "N/A";
            return;
        }

        this.dropdown.interactable = true;
        for (int i = 0; i < options.Count; i++)
        {
            string option = options[i];
            this.dropdown.options.Add(new Dropdown.OptionData
            {
                text = option
            });
        }

        dropdown.value = 0;
        dropdown.captionText.text = options[0];
    }
}
