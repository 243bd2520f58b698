/*
 * Base for sidebar buttons. OnEnable refreshes the marker, and the base UpdateMarker hides it for
 * subclasses to show again. TriggerDelayedPopAnimation, once started as a coroutine, fires the
 * "Pop" trigger after PopAnimDelay seconds. OnClick does nothing here.
 */
using System.Collections;
using Brimedor.Assets;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class SidebarButton : MonoBehaviour
{
    public Camera Cam;
    public SidebarMarker SidebarMarker;
    public Animator Animator;

    protected float PopAnimDelay = 3f;

    public virtual void OnEnable()
    {
        UpdateMarker();
    }

    public virtual void UpdateMarker()
    {
        SidebarMarker.SetActive(false);
    }

    public virtual IEnumerator TriggerDelayedPopAnimation()
    {
        yield return new WaitForSeconds(PopAnimDelay);
        TriggerPopAnimation();
    }

    public void TriggerPopAnimation()
    {
        Animator.SetTrigger("Pop");
    }

    public virtual void OnClick()
    {

    }
}
