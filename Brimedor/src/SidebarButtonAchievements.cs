/*
 * Sidebar button that shows a counter of collectable achievements, refreshed whenever
 * Achievements.Updated fires while the button is enabled, and opens the achievements scene on
 * click.
 */
using Brimedor;
using Brimedor.Assets;

public class SidebarButtonAchievements : SidebarButton
{
    public override void OnEnable()
    {
        base.OnEnable();
        Achievements.Updated += UpdateMarker;
    }

    public void OnDisable()
    {
        Achievements.Updated -= UpdateMarker;
    }

    public override void UpdateMarker()
    {
        base.UpdateMarker();

        // With nothing collectable it returns early and leaves the marker and the manager flag as
        // they were.
        if(!Achievements.AnyAchievementsCollectable)
            return;

        int collectableCount = 0;
        foreach (var achievement in Achievements.CurrentAchievements)
        {
            if(!achievement.Collectable)
                continue;

            collectableCount++;
        }

        bool active = collectableCount > 0;
        SidebarMarker.SetActive(active, "" + collectableCount);

        // The pop animation plays only on the change from inactive to active, which is tracked
        // through the shared manager flag.
        if(!Singleton<SidebarMenuManager>.Instance.AchievementButtonActive && active)
            StartCoroutine(TriggerDelayedPopAnimation());

        Singleton<SidebarMenuManager>.Instance.AchievementButtonActive = active;
    }

    public override void OnClick()
    {
        SceneService.LoadAchievements(Cam);
    }
}
