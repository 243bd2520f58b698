using ProtoBuf;

namespace TrollsModel.Rules
{
    /// <summary>
    /// Timing of a repeating effect.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class DurationRule
    {
        /// <summary>
        /// 0 = which repeats forever
        /// </summary>
        [ProtoMember(1)] public int Ticks;

        /// <summary>
        /// the time between each proc
        /// </summary>
        [ProtoMember(2)] public float TickDuration;

        /// <summary>
        /// Only used to delay first tick
        /// </summary>
        [ProtoMember(3)] public float InitialDelay;

        /// <summary>
        /// Logic is a name string that is resolved elsewhere.
        /// </summary>
        [ProtoMember(4)] public string Logic;
    }
}
