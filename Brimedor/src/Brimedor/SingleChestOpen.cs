using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// The screen that opens one chest over the picture it was called from. Context is set before
    /// the scene loads (SceneService.LoadSingleChestOpen).
    /// </summary>
    public class SingleChestOpen : StateDialogSingleton<SingleChestOpen>
    {
        [SerializeField]
        private GameObject goldChest;

        [SerializeField]
        private GameObject chest;

        public static SingleChestOpenContext Context { get; set; }

        protected override void Open()
        {
            base.Open();

            dialogPanel.Background.texture = Context.Background;
            goldChest.SetActive(Context.IsGoldChest);
            chest.SetActive(!Context.IsGoldChest);
        }
    }
}
