/*
 * Protobuf-serialized game content settings holding a default campaign name.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class SettingsGameContentRule
    {
        [ProtoMember(1)] public string DefaultCampaign;
    }
}
