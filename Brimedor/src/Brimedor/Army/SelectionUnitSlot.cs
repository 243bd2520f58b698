/*
 * Shows one army slot as a pooled unit figure for an upgrade rule and passes clicks on it along.
 * Setting Rule resolves its UnitRule. Setting UnitRule returns the current figure to the pool and
 * spawns one for the new rule. Scale, Facing and SortOrder are read when the figure spawns, so
 * they must be set before Rule.
 */
using System;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Brimedor.Army
{
  public class SelectionUnitSlot : BehaviourExt, IUpgradeRuleContainer
  {
    public System.Action<SelectionUnitSlot> ClickEvent;
    [SerializeField]
    private Transform content;
    [SortingLayer]
    [SerializeField]
    private int sortingLayerId;
    [SerializeField]
    private GameObject empty;
    [NonSerialized]
    private float scale = 1f;
    public bool IsForced;
    [NonSerialized]
    private UpgradeRule rule;
    [NonSerialized]
    private UnitRule unitRule;
    private UnitSettings unit;

    public float Scale
    {
      get => this.scale;
      set => this.scale = value;
    }

    public int SortOrder { get; set; }

    public int Index { get; set; }

    public UpgradeRule Rule
    {
      get => this.rule;
      set
      {
        this.rule = value;
        this.UnitRule = value != null ? UnitService.GetRule(value) : (UnitRule) null;
      }
    }

    public UnitRule UnitRule
    {
      get => this.unitRule;
      // PutUnit runs before unitRule changes, so the figure goes back under the rule it was
      // spawned from.
      set
      {
        this.PutUnit();
        this.unitRule = value;
        this.UpdateUnit();
      }
    }

    public Facing Facing { get; set; }

    private void UpdateUnit()
    {
      this.PutUnit();
      if (this.UnitRule != null)
      {
        this.unit = PoolService.Get(this.UnitRule, this.content);
        this.unit.UpdateSortOrder(this.sortingLayerId, this.SortOrder);
        // A random start time between 0 and 4 keeps the slots from playing their idle animations
        // in step.
        float normTime = UnityEngine.Random.Range(0.0f, 4f);
        this.unit.PlayIdleAnimation(normTime);
        this.content.localScale = new Vector3(this.Facing == Facing.Left ? -this.Scale : this.Scale, this.Scale, 1f);
      }
      // The empty placeholder shows only for a clickable slot that has no figure.
      this.empty.SetActive(this.ClickEvent != null && this.unit == null);
    }

    public void PutUnit()
    {
      if (this.unit == null)
        return;
      PoolService.Put(this.UnitRule, this.unit);
      this.unit = (UnitSettings) null;
    }

    public void OnClick(BaseEventData eventData)
    {
      if (this.unit == null)
        return;
      // A forced slot opens a banner keyed by the rule type, for example "ARMYSELECT_FORCED_UNIT",
      // and leaves the event unused.
      if (this.IsForced)
      {
        SceneService.LoadBannerPopup("ARMYSELECT_FORCED_" + this.rule.Type.ToString().ToUpperInvariant());
      }
      else
      {
        if (this.ClickEvent != null)
          this.ClickEvent(this);
        eventData.Use();
      }
    }
  }
}
