namespace Brimedor.Village
{
	using UnityEngine.Events;

    /// <summary>
    /// Event fired when the player taps the village entity
    /// </summary>
    public class VillageEntityEvent : UnityEvent<VillageEntity>
	{
    }
}
