/*
 * Dialog that shows the warchief level together with the player's chosen profile icon and color.
 * Open fills in the level info before the base open, then uses the stacked context of the current
 * scene state as the background texture. A context that is not a RenderTexture leaves that texture
 * null.
 */
namespace Brimedor.Village.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class WarchiefLevelCollectPanel : StateDialogSingleton<WarchiefLevelCollectPanel>
    {
        [SerializeField]
        private GameObject blackBackground;

        [SerializeField]
        private Text levelText; 

        [SerializeField] private Image icon;
        [SerializeField] private Image iconBackground;

        protected override void Open()
        {
            this.SetLevelInfo();
            base.Open();
            var context = UIStack.Stack.GetContext(Scene.State);
            var renderTexture = context as RenderTexture;
            this.DialogPanel.Background.texture = renderTexture;
        }
        
        private void SetLevelInfo()
        {
            this.SetIcon();
            levelText.text = Warchief.WarchiefLevel.ToString();
        }
        
        /// <summary>
        /// Each image is skipped when it is unassigned or its option list is empty. The stored
        /// index is used as it is.
        /// </summary>
        public void SetIcon()
        {
            if (icon && ProfileDataSource.Instance.IconOptions.Length > 0)
            {
                icon.sprite = ProfileDataSource.Instance.IconOptions[ProfileDataSource.Instance.IconIndex];
            }

            if (iconBackground && ProfileDataSource.Instance.ColorOptions.Length > 0)
            {
                iconBackground.color =
                    ProfileDataSource.Instance.ColorOptions[ProfileDataSource.Instance.ColorIndex];
            }
        }
        
        public void OnCloseButton()
        {
            this.PopSelf();
        }
    }
}
