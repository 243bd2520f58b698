/*
 * Writes a fixed English line with a currency's production increase, given per second and shown
 * per hour.
 */
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;
using Polyglot;

namespace Brimedor.Village.UI
{
    public class Production : MonoBehaviour
    {
        [SerializeField] private Text text;

        public void Refresh(Currency currency, float countPerSecond)
        {
            // The rate per second is multiplied by 3600. For example, 0.5 per second is shown as
            // 1800 per hour.
            float countPerHour = countPerSecond * 60f * 60f;
            text.text = string.Format("Increases {0} production by {1} per hour", System.Enum.GetName(typeof(Currency), currency), countPerHour);
        }
    }
}
