/*
 * Base for a singleton settings-style panel that builds UI rows from prefabs under Layout. Each
 * Add method instantiates a prefab through CreateItem, which records it in items, then wires a
 * callback and fills a "Description Label" child through UpdateLabelText or UpdateComponentLabel.
 * Labels use a Polyglot LocalizedText key when one is present and otherwise fall back to setting
 * Text directly. DestroyItems clears every row created this way.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class UGUIComponentPanel<T> : Singleton<T> where T : class
{
	[SerializeField]
	private Transform layout;
	public Transform Layout {
		get { return layout; }
		set { layout = value; }
	}
	
	[SerializeField]
	private GameObject titlePrefab;

	[SerializeField]
	private GameObject sliderPrefab;
	public GameObject SliderPrefab {
		get { return sliderPrefab; }
		set { sliderPrefab = value; }
	}

	[SerializeField]
	private GameObject toggleIsOnPrefab;
	public GameObject ToggleIsOnPrefab {
		get { return toggleIsOnPrefab; }
		set { toggleIsOnPrefab = value; }
	}
	
	[SerializeField]
	private GameObject toggleIsOffPrefab;
	public GameObject ToggleIsOffPrefab {
		get { return toggleIsOffPrefab; }
		set { toggleIsOffPrefab = value; }
	}
	
	[SerializeField]
	private GameObject buttonPrefab;
	public GameObject ButtonPrefab {
		get { return buttonPrefab; }
		set { buttonPrefab = value; }
	}

	[SerializeField]
	private GameObject popupPrefab;
	public GameObject PopupPrefab {
		get { return popupPrefab; }
		set { popupPrefab = value; }
	}
	
	[SerializeField]
	private GameObject labelPrefab;
	public GameObject LabelPrefab {
		get { return labelPrefab; }
		set { labelPrefab = value; }
	}
	
	[SerializeField]
	private GameObject inputPrefab;
	public GameObject InputPrefab {
		get { return inputPrefab; }
		set { inputPrefab = value; }
	}
	
	[SerializeField]
	private GameObject separatorPrefab;
	public GameObject SeparatorPrefab {
		get { return separatorPrefab; }
		set { separatorPrefab = value; }
	}
    
    public GameObject TitlePrefab
    {
        get { return titlePrefab; }
        set { titlePrefab = value; }
    }
	
	List<GameObject> items = new List<GameObject>();
	
	public void DestroyItems()
	{
		for(int i = 0; i < items.Count; i++)
		{
			GameObject item = items[i];
			if(item != null)
			{
				PoolService.Destroy (item);
			}
		}
		
		items.Clear ();
	}
	
    protected GameObject CreateItem(GameObject prefab)
    {
        GameObject item = Object.Instantiate(prefab) as GameObject;
        Transform t = item.transform;

        // Passing false keeps the prefab's local layout values instead of preserving its world
        // position under the new parent.
        t.SetParent(Layout, false);

        items.Add(item);

        return item;
    }

    protected K CreateItem<K>(GameObject prefab) where K : Component
    {
        GameObject item = Object.Instantiate(prefab) as GameObject;

        // The component may sit on a child of the prefab root, and the result is null if none
        // exists; AddToggle and AddDropdown check for that case.
        K component = item.GetComponentInChildren<K>();

        Transform t = item.transform;

        t.SetParent(Layout, false);

        items.Add(item);

        return component;
    }

    protected GameObject AddSeparator()
	{
		return CreateItem(separatorPrefab);
	}
	
    protected Polyglot.LocalizedText AddTitle(string labelKey)
    {
        var localizedText = CreateItem<Polyglot.LocalizedText>(titlePrefab);
        localizedText.Key = labelKey;
        return localizedText;
    }

	protected Text AddLabel (string labelKey, string textKey)
	{
		return AddLabel (labelPrefab, labelKey, textKey);
	}
	
	/// <summary>
	/// The row's "Description Label" gets labelKey. The "Text" child, found at any depth, gets
	/// textKey as a localization key when it has LocalizedText, or as literal text otherwise. The
	/// method returns that child's Text.
	/// </summary>
	protected Text AddLabel (GameObject prefab, string labelKey, string textKey)
	{
		GameObject item = CreateItem(prefab);
		Transform itemTransform = item.transform;

        UpdateComponentLabel(itemTransform, labelKey);

        var contentTransform = TransformHelper.FindAnyChild(itemTransform, "Text");

        var localizedText = ((Component)contentTransform).GetComponent<Polyglot.LocalizedText>();
		if(localizedText)
		{
			localizedText.Key = textKey;
		}
		else
		{
			var text = ((Component)contentTransform).GetComponent<Text> ();
			text.text = textKey;

		}

        return ((Component)contentTransform).GetComponent<Text>();
	}
	
	protected void AddItem(string labelKey, GameObject prefab)
	{
		GameObject item = CreateItem(prefab);
		UpdateLabelText(item.transform, labelKey);
	}
	
	protected void AddSlider(string labelKey, UnityAction<float> callback, float defaultValue = 0, float minValue = 0, float maxValue = 1, bool wholeNumbers = false)
	{
		var slider = CreateItem<Slider>(sliderPrefab);
		slider.minValue = minValue;
		slider.maxValue = maxValue;
		slider.wholeNumbers = wholeNumbers;
		// Min and max are set before the value so it is clamped to the new range. The listener is
		// added after the value, so setting the default does not invoke the callback.
		slider.value = defaultValue;
		slider.onValueChanged.AddListener(callback);

        
        UpdateLabelText(slider, labelKey);
    }
    
    protected void AddIntInput(string labelKey, UnityAction<string> callback, string placeholder = "", bool interactable = true)
    {
        InputField input = AddInput(labelKey, callback, placeholder, interactable);
        // Restricts typing to integer characters; the callback still receives the entered text as
        // a string.
        input.characterValidation = InputField.CharacterValidation.Integer;      
    }
    
    protected InputField AddInput(string labelKey, UnityAction<string> callback, string placeholder = "", bool interactable = true)
	{
		var input = CreateItem<InputField>(inputPrefab);
		input.interactable = interactable;
		input.onEndEdit.AddListener(callback);
		// Assumes the input prefab has a direct child named "Placeholder" with a Text component.
		input.transform.Find("Placeholder").GetComponent<Text>().text = placeholder;
        
        UpdateLabelText(input, labelKey);

        return input;
    }
	
	protected void AddToggle(string labelKey, UnityAction<bool> callback, bool isToggled = false)
	{
		// The initial state is chosen by picking the on or off prefab rather than by setting isOn.
		if(isToggled)
		{
			var toggle = CreateItem<Toggle>(toggleIsOnPrefab);
			if(toggle != null)
			{
				toggle.onValueChanged.AddListener(callback);
			
				UpdateLabelText(toggle, labelKey);
			}
			else
			{
				Log.WarnNullRef("GUI", "Could not find UIToggle on " + toggleIsOnPrefab, toggleIsOnPrefab);
			}
		}
		else
		{
			var toggle = CreateItem<Toggle>(toggleIsOffPrefab);
			if(toggle != null)
			{
				toggle.onValueChanged.AddListener(callback);
			
				UpdateLabelText(toggle, labelKey);
			}
			else
			{
				Log.WarnNullRef("GUI", "Could not find UIToggle on " + toggleIsOffPrefab, toggleIsOffPrefab);
			}
		}
	}
	
	protected virtual Dropdown AddDropdown(string labelKey, List<string> items, UnityAction<int> callback, string itemSelected)
	{
		var dropdown = CreateItem<Dropdown>(popupPrefab);
		if(dropdown != null)
		{
			// Options are appended to whatever options the prefab already holds.
			for(int i = 0; i < items.Count; i++)
			{
				string item = items[i];
				
				dropdown.options.Add(new Dropdown.OptionData()
				{
					text = item
				});

			}

			// If itemSelected is not in items, IndexOf gives -1, while the caption still shows
			// itemSelected. The listener is attached afterwards, so this initial selection does
			// not invoke the callback.
			dropdown.value = items.IndexOf(itemSelected);
			dropdown.captionText.text = itemSelected;
			dropdown.onValueChanged.AddListener(callback);
			
			UpdateLabelText(dropdown, labelKey);
		}
		else
		{
			Log.WarnNullRef("GUI", "Could not find Dropdown on " + popupPrefab, popupPrefab);
		}

		return dropdown;
    }

    /// <summary>
    /// Same construction as AddDropdown, kept as a separate virtual method that subclasses can
    /// override.
    /// </summary>
    protected virtual Dropdown AddLanguageSelect(string labelKey, List<string> items, UnityAction<int> callback, string itemSelected)
    {
        var dropdown = CreateItem<Dropdown>(popupPrefab);
        if (dropdown != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                string item = items[i];

                dropdown.options.Add(new Dropdown.OptionData()
                {
                    text = item
                });

            }

            dropdown.value = items.IndexOf(itemSelected);
            dropdown.captionText.text = itemSelected;
            dropdown.onValueChanged.AddListener(callback);

            UpdateLabelText(dropdown, labelKey);
        }
        else
        {
            Log.WarnNullRef("GUI", "Could not find Dropdown on " + popupPrefab, popupPrefab);
        }

        return dropdown;
    }
    protected Button AddButton(string labelKey, string buttonLabelKey, UnityAction callback, bool interactable = true)
	{
		return AddButton(buttonPrefab, labelKey, buttonLabelKey, callback, interactable);
	}
	
	protected Button AddButton(GameObject prefab, string labelKey, string buttonLabelKey, UnityAction callback, bool interactable = true)
	{
		var button = CreateItem<Button>(prefab);
		button.interactable = interactable;
		button.onClick.AddListener(callback);
        
        UpdateLabelText(button, labelKey);

        // The button text becomes a localization key when LocalizedText is present, and literal
        // text otherwise.
        var localizedText = button.GetComponentInChildren<Polyglot.LocalizedText> ();
        if(localizedText != null)
        {
            localizedText.Key = buttonLabelKey;
        }
        else
        {
            var text = button.GetComponentInChildren<Text>();
            if (text != null)
            {
                text.text = buttonLabelKey;
            }
        }

        return button;
	}
	
	protected void UpdateLabelText(Component component, string labelKey)
	{
		// A component that carries LocalizedText itself is left untouched.
		var localizedText = component.GetComponent<Polyglot.LocalizedText>();

		if(localizedText == null)
		{
			var componentTransform = component.transform;
	        // Looks for "Description Label" under the component first, then under its parent,
	        // because some controls sit nested inside their row.
	        if(!UpdateComponentLabel(componentTransform, labelKey))
			{
				// Parent
				componentTransform = componentTransform.parent;
				UpdateComponentLabel(componentTransform, labelKey);
			}
		}
	}
	
	/// <summary>
	/// Returns true whenever a "Description Label" child exists, even if it has neither
	/// LocalizedText nor Text, so the caller does not go on to try the parent.
	/// </summary>
	static bool UpdateComponentLabel(Transform componentTransform, string labelKey)
	{
		if(componentTransform != null)
		{
			var labelTransform = componentTransform.Find("Description Label");
	        if(labelTransform != null)
			{
		        var localizedText = labelTransform.GetComponent<Polyglot.LocalizedText>();
		        if(localizedText != null)
				{
		            localizedText.Key = labelKey;
					return true;
				}
				else
				{
		            var textElement = labelTransform.GetComponent<Text>();
					if(textElement != null)
					{
		            	textElement.text = labelKey;
					}
					return true;
				}
			}
		}
		return false;
	}
	
}
