/*
 * Writes a fixed English sentence from the currency's enum name and the amount, e.g. Gems and 500
 * give "Increases Gems storage by 500".
 */
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.UI
{
    public class Storage : MonoBehaviour
    {
        [SerializeField]
        private UnityEngine.UI.Text text;

        #region Methods

        public void Refresh(Currency currency, float count)
        {
            text.text = string.Format("Increases {0} storage by {1}", System.Enum.GetName(typeof(Currency), currency), count);
        }

        #endregion


    }
}
