/*
 * One cell of the frame selection grid. InstantiatePrefab stores its index and owning panel and
 * shows the frame sprite at that index from ProfileDataSource. OnClick stores that index as the
 * profile's frame and, when a panel was given, calls the panel's OnBackButton. OnVisualsChanged
 * does nothing.
 */
namespace Brimedor.Village.UI
{
    using Brimedor.Db;
    using UnityEngine;

    using UnityEngine.UI;

    public class WarchiefFrameEntry : MonoBehaviour, WarchiefPrefabEntry
    {
        #region Fields

        [SerializeField]
        private Image image;

        private WarchiefSelectPanel panel;

        private int index;

        #endregion

        public void InstantiatePrefab(int i, WarchiefSelectPanel p)
        {
            index = i;
            panel = p;

            image.sprite = Singleton<ProfileDataSource>.Instance.FramOptions[i];
        }

        public void OnClick()
        {
            Singleton<ProfileDataSource>.Instance.FrameIndex = index;

            if (panel != null)
            {
                panel.OnBackButton();
            }
        }

        public void OnVisualsChanged(DbWarchiefVisuals visuals)
        {
        }
    }
}
