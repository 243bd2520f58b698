/// <summary>
/// A message waiting in NotificationService for its popup, e.g. a reward from a friend. Closed once
/// the player has dismissed it.
/// </summary>
public class Notification
{
    public NotificationFlag Flags { get; set; }

    /// <summary>
    /// The friend the message is about, filling {0} of its text.
    /// </summary>
    public string FacebookName { get; set; }

    public int GoldReward { get; set; }

    public bool Closed { get; private set; }

    public void Close()
    {
        Closed = true;
    }

    public bool IsAnyFlag(NotificationFlag flag)
    {
        return (Flags & flag) != 0;
    }
}
