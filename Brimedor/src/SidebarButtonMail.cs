/*
 * Sidebar button that counts mails that are unread or still collectable, refreshed on mailbox
 * changes while the button is enabled; a click opens the mail scene.
 */
using Brimedor;
using Brimedor.Assets;

public class SidebarButtonMail : SidebarButton
{
    public override void OnEnable()
    {
        base.OnEnable();
        Mailbox.MailboxChanged += UpdateMarker;
    }

    public void OnDisable()
    {
        Mailbox.MailboxChanged -= UpdateMarker;
    }

    public override void UpdateMarker()
    {
        base.UpdateMarker();

        int readyCount = 0;
        foreach (var mail in Mailbox.Mails)
        {
            // Only mail that is both read and not collectable is skipped, so a read but
            // collectable mail still counts.
            if(mail.Read && !mail.Collectable)
                continue;

            readyCount++;
        }

        bool active = readyCount > 0;
        SidebarMarker.SetActive(active, "" + readyCount);

        if(!Singleton<SidebarMenuManager>.Instance.ChestButtonActive && active)
            StartCoroutine(TriggerDelayedPopAnimation());

        Singleton<SidebarMenuManager>.Instance.ChestButtonActive = active;
    }

    public override void OnClick()
    {
        SceneService.LoadMail(Cam);
    }
}
