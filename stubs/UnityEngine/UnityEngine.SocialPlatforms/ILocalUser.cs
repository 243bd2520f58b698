// Stand-in for UnityEngine.SocialPlatforms.ILocalUser: the signed-in player of a social platform.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        string userName { get; }
        bool authenticated { get; }

        void Authenticate(Action<bool, string> callback);
    }
}
