/*
 * One colour choice in the warchief selection grid, showing its option colour and storing the
 * clicked index as the profile's colour.
 */
using Brimedor.Db;

using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    public class WarchiefColorEntry : MonoBehaviour, WarchiefPrefabEntry
    {
        [SerializeField]
        private Image image;

        private WarchiefSelectPanel panel;

        private int index;

        /// <summary>
        /// Index i must be within ProfileDataSource's colour options; the image is tinted with that
        /// colour.
        /// </summary>
        public void InstantiatePrefab(int i, WarchiefSelectPanel p)
        {
            this.index = i;
            this.panel = p;
            this.image.color = ProfileDataSource.Instance.ColorOptions[i];
        }

        /// <summary>
        /// Setting ColorIndex sends the choice to the server and updates the local account, then
        /// returns through the panel's back button when one was given.
        /// </summary>
        public void OnClick()
        {
            ProfileDataSource.Instance.ColorIndex = this.index;

            if (this.panel != null)
            {
                this.panel.OnBackButton();
            }
        }

        public void OnVisualsChanged(DbWarchiefVisuals visuals)
        {
        }
    }
}
