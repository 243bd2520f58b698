/*
 * One banner choice in the warchief selection grid, drawing its option's sprite, tint mask and
 * blend channel and storing the clicked index as the profile's banner.
 */
using Brimedor.Db;

using UnityEngine;

namespace Brimedor.Village.UI
{
    public class WarchiefBannerEntry : MonoBehaviour, WarchiefPrefabEntry
    {
        [SerializeField]
        private TintMapImage image;

        private WarchiefSelectPanel panel;

        private int index;

        /// <summary>
        /// Index i must be within ProfileDataSource's banner options. The panel is kept so a click
        /// can return through its back button.
        /// </summary>
        public void InstantiatePrefab(int i, WarchiefSelectPanel p)
        {
            this.index = i;
            this.panel = p;
            this.image.sprite = ProfileDataSource.Instance.BannerOptions[i].sprite;
            this.image.TintMap = ProfileDataSource.Instance.BannerOptions[i].mask;
            this.image.blendChannel = ProfileDataSource.Instance.BannerOptions[i].colorChannel;
        }

        /// <summary>
        /// Setting BannerIndex sends the choice to the server and updates the local account before
        /// the panel goes back.
        /// </summary>
        public void OnClick()
        {
            ProfileDataSource.Instance.BannerIndex = this.index;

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
