/*
 * Sidebar button whose counter sums the ready tickets of the free wooden and free gold chest
 * server timers, refreshed on chest changes while the button is enabled; a click opens the chest
 * shop.
 */
using Brimedor;
using Brimedor.Assets;

public class SidebarButtonChestShop : SidebarButton
{
    public override void OnEnable()
    {
        base.OnEnable();
        Chests.ChestsChanged += UpdateMarker;
    }

    public void OnDisable()
    {
        Chests.ChestsChanged -= UpdateMarker;
    }

    public override void UpdateMarker()
    {
        base.UpdateMarker();

        int readyCount = 0;
        ServerTimer procWoodenTimer = ServerTimers.Get("FreeWoodenChest");
        ServerTimer procGoldTimer = ServerTimers.Get("FreeGoldChest");

        if(procWoodenTimer != null)
            readyCount += procWoodenTimer.Tickets;
        // Gold tickets count only from warchief level 10; for example, wooden 1 and gold 2 at
        // level 9 give a count of 1.
        if (procGoldTimer != null && Warchief.WarchiefLevel >= 10)
            readyCount += procGoldTimer.Tickets;

        bool active = readyCount > 0;
        SidebarMarker.SetActive(active, "" + readyCount);

        // The pop animation starts only when the stored manager flag was false and the marker
        // becomes active.
        if(!Singleton<SidebarMenuManager>.Instance.ChestButtonActive && active)
            StartCoroutine(TriggerDelayedPopAnimation());

        Singleton<SidebarMenuManager>.Instance.ChestButtonActive = active;
    }

    public override void OnClick()
    {
        SceneService.LoadChestShop(Cam);
    }
}
