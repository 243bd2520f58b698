/*
 * Writes a fixed English line that shows how much moonstone is added at start.
 */
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;
using Polyglot;

namespace Brimedor.Village.UI
{
    public class FoodAtStart : MonoBehaviour
    {
        [SerializeField] private Text text;

        public void Refresh(float count)
        {
            text.text = string.Format("Increases moonstone at start by {0}", count);
        }
    }
}
