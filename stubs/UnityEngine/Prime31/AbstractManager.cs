// Stands in for Prime31's AbstractManager, of which the game uses only coroutineSurrogate: a
// MonoBehaviour on an object kept across scene loads, on which static code starts its coroutines.
using UnityEngine;

namespace Prime31
{
    public static class AbstractManager
    {
        static MonoBehaviour surrogate;

        /// <summary>
        /// Made on first use, and again if its object was destroyed.
        /// </summary>
        public static MonoBehaviour coroutineSurrogate
        {
            get
            {
                if (surrogate == null)
                {
                    var host = new GameObject("CoroutineSurrogate");
                    Object.DontDestroyOnLoad(host);
                    surrogate = host.AddComponent<CoroutineSurrogate>();
                }
                return surrogate;
            }
        }

        class CoroutineSurrogate : MonoBehaviour
        {
        }
    }
}
