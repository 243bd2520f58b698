/*
 * Writes a fixed English line naming the UpgradeType whose max level is raised.
 */
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;
using Polyglot;

namespace Brimedor.Village.UI
{
    public class MaxLevel : MonoBehaviour
    {
        [SerializeField] private Text text;

        public void Refresh(UpgradeType type)
        {
            text.text = string.Format("Increases max Level of {0}", System.Enum.GetName(typeof(UpgradeType), type));
        }
    }
}
