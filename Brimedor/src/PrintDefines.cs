using System.Text;

using UnityEngine;

public class PrintDefines : MonoBehaviour
{
    private void Start()
    {
        var s = new StringBuilder();
#if UNITY_EDITOR
        s.Append("UNITY_EDITOR ");
#endif
#if UNITY_ANDROID
        s.Append("UNITY_ANDROID ");
#endif
#if UNITY_IOS
        s.Append("UNITY_IOS ");
#endif
#if UNITY_2017_1
        s.Append("UNITY_2017_1 ");
#endif
    }
}
