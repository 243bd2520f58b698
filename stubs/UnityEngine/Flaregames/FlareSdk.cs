// Stands in for the Flaregames publisher SDK. Nothing is sent: the game user id it is given is
// recorded in FlareSdkBuilder.Recorded and logged.
using System.Collections.Generic;

namespace Flaregames
{
    public interface IFlareSdk
    {
        void SetGameUserId(string gameUserId);
    }

    public class FlareSdkBuilder
    {
        /// <summary>
        /// One line per call, in order.
        /// </summary>
        public static readonly List<string> Recorded = new List<string>();

        public IFlareSdk Build()
        {
            return new FlareSdk();
        }

        class FlareSdk : IFlareSdk
        {
            public void SetGameUserId(string gameUserId)
            {
                Recorded.Add("SetGameUserId " + gameUserId);
                UnityEngine.Debug.Log("Flaregames: SetGameUserId " + gameUserId);
            }
        }
    }
}
