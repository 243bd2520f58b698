using ProtoBuf;

namespace TrollsModel.Rules
{
    /// <summary>
    /// Protobuf-serialized pair of integers, Min and Max, for a difficulty range.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class DifficultyRange
    {
        [ProtoMember(1)] public int Min;
        [ProtoMember(2)] public int Max;
    }
}
