/// <summary>
/// How far a recharge has come: Percent from 0 to 1, the seconds left, and whether it is done.
/// </summary>
public struct Progress
{
    public static readonly Progress Empty = new Progress { Done = false, Percent = 0f, TimeLeft = 0f };
    public static readonly Progress Full = new Progress { Done = true, Percent = 1f, TimeLeft = 0f };

    public bool Done;
    public float Percent;
    public float TimeLeft;
}
