/*
 * Protobuf-serialized trio of floats Y0, V0 and K, declared outside any namespace.
 */
using ProtoBuf;

[ProtoContract(SkipConstructor = true)]
public class ExponentialGrowthParams
{
	[ProtoMember(1)] public float Y0;
	[ProtoMember(2)] public float V0;
	[ProtoMember(3)] public float K;
}
