/*
 * Drives a slider from the current boss viking's hit points. Stage events pick up a boss when one
 * spawns, and drop it when it dies or the level ends. Each pausable update redraws the ratio, and
 * with no boss tracked the bar shows full.
 */
using System;
using UnityEngine;
using TrollsModel.Rules;
using UnityEngine.UI;

[Serializable]
public class BossProgressbarState : ProgressbarState
{
    [SerializeField]
    private Slider slider;

    public Viking BossViking { get; set; }

    public override void Start()
    {
        base.Start();

        Stage.LevelEndedEvent += InstanceOnLevelEndedEvent;
        Stage.VikingSpawned += InstanceOnVikingSpawned;
        Stage.VikingKilledEvent += InstanceOnVikingKilledEvent;
    }

    private void InstanceOnVikingKilledEvent(Viking viking)
    {
        // Only the tracked boss empties the bar; other vikings dying are ignored.
        if (BossViking != null && BossViking == viking)
        {
            slider.value = 0;
            BossViking = null;
        }
    }

    private void InstanceOnLevelEndedEvent(LevelRule levelDesc, LevelEndType levelEndType)
    {
        BossViking = null;
    }

    private void InstanceOnVikingSpawned(Viking viking)
    {
        if (viking.Class == UnitClass.Boss)
            BossViking = viking;
    }

	public override void PausableUpdate()
    {
        UpdateLayout();
    }

    protected override void UpdateLayout()
    {
        if (BossViking != null)
        {
            var maxHp = (float)BossViking.MaxHitPoints;
            var currentHp = (float)BossViking.HitPoints;
            // Both values are cast to float first so the division is not integer division; for
            // example, 30 of 120 hit points gives 0.25.
            slider.value = currentHp / maxHp;            
        }
        else
        {
            slider.value = 1;
        }
    }
}
