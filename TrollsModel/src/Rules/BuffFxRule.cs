/*
 * Protobuf-serialized buff visuals: a float array Color, decolor and overbright amounts, and two
 * arrays of visual rules. Member numbers 4 to 6 are left unassigned.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class BuffFxRule
    {
        [ProtoMember(1)] public float[] Color;
        [ProtoMember(2)] public float Decolor;
        [ProtoMember(3)] public float Overbright;

        [ProtoMember(7)] public BuffFxVisualRule[] Visuals;
        [ProtoMember(8)] public BuffFxVisualRule[] OnExpired;
    }
}
