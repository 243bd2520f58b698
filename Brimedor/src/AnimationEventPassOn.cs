/*
 * Forwards calls to inspector-set targets: TriggerAnimEvent runs the callbacks of a matching
 * AnimEvent, ChangeSprite puts one of the sprites into the assigned image targets, and the
 * SetAnimBool methods set an Animator bool. SetAnimParameterKey must come first, because all three
 * bool setters use the stored parameter name.
 */
using UnityEngine;

using UnityEngine.UI;

using Brimedor.UI;

public class AnimationEventPasson : MonoBehaviour
{
    [System.Serializable]
    public class AnimEvent {
        public string id;
        public Button.ButtonClickedEvent events;
    }

    public Image image;
    public MegaImage megaImage;
    public Sprite[] sprites;

    public AnimEvent[] events;

    public string parameter;

    /// <summary>
    /// Only the first entry whose id matches is invoked, so later entries with the same id are
    /// skipped, and an unknown id does nothing.
    /// </summary>
    public void TriggerAnimEvent(string eventID)
    {
        foreach(var evt in events)
        {
            if (evt.id == eventID)
            {
                evt.events.Invoke();
                break;
            }
           
        }
    }

    /// <summary>
    /// Index must be within sprites; when both image and megaImage are assigned, both get the same
    /// sprite.
    /// </summary>
    public void ChangeSprite(int index)
    {
        if (image != null)
        {
            image.sprite = sprites[index];
        }
        if (megaImage != null)
        {
            megaImage.sprite = sprites[index];
        }
        
    }

    public void SetAnimParameterKey(string key)
    {
        parameter = key;
    }

    public void SetAnimBool(bool value)
    {
        GetComponent<Animator>().SetBool(parameter, value);
    }

    public void SetAnimBoolOn()
    {
        GetComponent<Animator>().SetBool(parameter, true);
    }
    

    public void SetAnimBoolOff()
    {
        GetComponent<Animator>().SetBool(parameter, false);
    }
}
