/*
 * Base for progress bar variants. When its serialized flag changes in the state machine service,
 * it switches its content objects on or off, lays itself out on activation and reports each change
 * through ActiveChanged. Subclasses supply the per-frame update and the layout.
 */
using System;
using System.Collections.Generic;
using Brimedor.StateMachine;
using UnityEngine;

[Serializable]
public abstract class ProgressbarState
{
    [SerializeField]
    private FlagDesc flag;
    [SerializeField]
    private ProgressBarType type;

    [SerializeField]
    private List<GameObject> contents;

    public event Action<bool> ActiveChanged;

    public abstract void PausableUpdate();
    protected abstract void UpdateLayout();

    public ProgressBarType Type
    {
        get
        {
            return type;
        }
    }

    public bool IsContentActive
    {
        get
        {
            // True when at least one content object exists and is active in the hierarchy, so a
            // hidden parent counts as inactive.
            return Contents.FindAny((content) => content != null && content.activeInHierarchy);
        }
    }

    public List<GameObject> Contents
    {
        get
        {
            return contents;
        }
        set
        {
            contents = value;
        }
    }

    public bool IsActive { get; set; }

    public virtual void Start()
    {
        FSMService.AddFlagChangedListener(ProgressbarFSMOnStateChanged);
    }

    private void ProgressbarFSMOnStateChanged(FlagDesc currentFlag, bool toggle)
    {
        // Changes to other flags are ignored.
        if (currentFlag != flag)
            return;

        SetActive(toggle);
    }

    public void SetActive(bool isActive)
    {
        IsActive = isActive;
        for (var i = 0; i < Contents.Count; i++)
        {
            var content = Contents[i];
            if (content != null)
            {
                content.SetActive(IsActive);
            }
            else
            {
                // Null entries are logged and skipped so one missing reference does not stop the
                // rest from toggling.
                Log.WarnNullRef("GUI.Progress", string.Format("Contents[{0}]", i), null);
            }
        }

        if (IsActive)
        {
            // Layout runs after the contents are enabled and before listeners hear of the change.
            UpdateLayout();
        }

        if (ActiveChanged != null)
        {
            ActiveChanged(IsActive);
        }
    }
}
