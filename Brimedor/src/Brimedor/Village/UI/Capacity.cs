/*
 * Writes a capacity-increase sentence, using the currency enum's member name and the given count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class Capacity : MonoBehaviour
    {
        [SerializeField] Text text;

        public void Refresh(TrollsModel.Rules.Currency currency, float count)
        {
            text.text = string.Format("Increases {0} capacity by {1}", System.Enum.GetName(typeof(TrollsModel.Rules.Currency), currency), count);
        }
    }
}
