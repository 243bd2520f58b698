/*
 * Reveal panel for a newly obtained unit. Show fills in the background, shard icon and localized
 * name, rebuilds the preview model at level 1, and starts ShowAnim. ShowAnim waits one second,
 * fades the panel in, then waits until Hide clears isActive before fading out. UnlockTroll and
 * ShowTroll are separate steps: the first plays the "Open" card animation and unlocks the upgrade,
 * and the second reveals the model and collects it. OnLocalize keeps the name current when the
 * language changes.
 */
using Brimedor;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Polyglot;
using TrollsModel.Rules;
using Brimedor.Preview;

public class NewUnitPanel : MonoBehaviour, ILocalize
{
    public RawImage BackgroundImage;
    public CanvasGroup canvasGroup;
    public Animator cardAnimator;
    public Image shardDisplay;
    public Text unitName;
    public UpgradePreview preview;

    private UpgradeRule unitRule;

    private bool isActive;
    private bool isUnlocked;
    private Action onComplete;

    public bool IsBeingShown()
    {
        return isActive;
    }
    /// <summary>
    /// Registers for language changes. The object stays active but transparent and ignores clicks,
    /// so StartCoroutine in Show can run on it.
    /// </summary>
    void Awake()
    {
        Localization.Instance.AddOnLocalizeEvent(this);
        gameObject.SetActive(true);
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        // The preview only has a model to fade once an upgrade rule has been assigned.
        if(preview.UpgradeRule != null)
            preview.UpdateUnitAlpha(0);
    }
    void OnDestroy()
    {
        Localization.Instance.RemoveOnLocalizeEvent(this);
    }
    public void OnLocalize()
    {
        // Before the first Show there is no rule yet, so there is no name to translate.
        if(unitRule != null)
        {
            unitName.text = Localization.Get(unitRule.NameLocalizationKey);
        }
    }
    public void Show(Texture background, Sprite shardIcon, UpgradeRule unit, Action done = null)
    {
        unitRule = unit;
        BackgroundImage.texture = background;
        isActive = false;
        isUnlocked = false;
        unitName.text = Localization.Get(unit.NameLocalizationKey);
        shardDisplay.sprite = shardIcon;
        UpdatePreview(unit, 1);
        onComplete = done;
        preview.UpdateUnitAlpha(0);
        gameObject.SetActive(true);
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        if(preview.UpgradeRule != null)
            preview.UpdateUnitAlpha(0);

        StartCoroutine(ShowAnim());
    }
    /// <summary>
    /// With a rate of 5 per second, each fade goes from 0 to 1, or back, in about 0.2 seconds.
    /// Clicks are blocked for the first one-second wait.
    /// </summary>
    IEnumerator ShowAnim()
    {
        isActive = true;

        yield return new WaitForSeconds(1);

        canvasGroup.blocksRaycasts = true;
        preview.UpdateUnitAlpha(0);
        while (canvasGroup.alpha < 1)
        {
            canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, 1, Time.deltaTime * 5);
            yield return null;
        }
        // Stays visible until Hide sets isActive to false.
        while (isActive)
        {
            yield return null;
        }
        while (canvasGroup.alpha > 0)
        {
            canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, 0, Time.deltaTime * 5);
            if(preview.UpgradeRule != null)
                preview.UpdateUnitAlpha(canvasGroup.alpha);
            yield return null;
        }
        canvasGroup.blocksRaycasts = false;
    }

    public void UnlockTroll()
    {
        cardAnimator.SetTrigger("Open");
        // Uses the rule that UpdatePreview stored on the preview during Show.
        Upgrade upgrade = Singleton<Upgrades>.Instance.Upgrade(preview.UpgradeRule);
        Singleton<Upgrades>.Instance.Unlock(upgrade);
    }
    public void ShowTroll()
    {
        isUnlocked = true;
        preview.UpdateUnitAlpha(1);
        preview.Collect();
    }
    public void Hide()
    {
        cardAnimator.SetTrigger("Reset");
        preview.UpdateUnitAlpha(0);
        isUnlocked = false;
        isActive = false;
        // The callback fires immediately, while ShowAnim is still fading the panel out.
        if (onComplete != null) onComplete();
    }
    void UpdatePreview(UpgradeRule upgradeRule, int level)
    {
        // The previous model is put back before the rule is replaced. The new one is built from
        // the player's stored level for this upgrade and the prefab for the requested level.
        preview.Put();
        preview.UpgradeRule = upgradeRule;
        preview.Create(Singleton<Upgrades>.Instance.UpgradeLevel(upgradeRule.Name), PlayerEntityService.PrefabLevel(upgradeRule, level), 0);
    }
}
