/*
 * Fills one UI text with an unlock message for an upgrade, naming either the upgrade alone or the
 * upgrade and a level. Each Refresh call overwrites the text the previous call set.
 */
using UnityEngine;
using Brimedor;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine.UI;

namespace Brimedor.Village.UI {
    public class Unlock : MonoBehaviour 
    {
        [SerializeField]
        private Text text;

        public void Refresh(TrollsModel.Rules.Upgrade data)
        {
            text.text = string.Format("Unlocks {0}", data.UpgradeName);
        }

        public void Refresh(TrollsModel.Rules.Upgrade data, int level) {
            text.text = string.Format("Unlocks {0} level {1}", data.UpgradeName, level);
        }
    } 
}
