/*
 * Defeat dialog that counts up the rewards of a lost level and then offers a finish button. Start
 * hides the content and waits until Rules is loaded. Open sets the backdrop, subscribes to reward
 * updates and refreshes the reward panel before base.Open, and Close unsubscribes. While the
 * content is visible, Update advances the currency counters and reveals the finish button once
 * counting is done.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor
{
    public class LevelDefeatPanel : StateDialogSingleton<LevelDefeatPanel>
    {
        [SerializeField]
        private LevelRewardPanel rewardPanel;
        [SerializeField]
        private ButtonContent finishButton;
        [SerializeField]
        private int debugTrollsLost;

        [UsedImplicitly]
        public override IEnumerator Start()
        {
            Content.SetActive(false);
            while (!Rules.IsLoaded)
            {
                yield return null;
            }
        }

        private void OnStageRewardUpdated()
        {
            rewardPanel.UpdateLayout();
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Hides the finish button and counters so they only appear as counting progresses.
            DeactivateContent();
            rewardPanel.Initialize();
        }

        protected override void Open()
        {
            dialogPanel.Background.texture = UIStack.Stack.GetContext(Scene.State) as RenderTexture;

            // Removing the handler before adding it keeps repeated Open calls from subscribing
            // twice.
            LoginServer.StageRewardUpdated -= OnStageRewardUpdated;
            LoginServer.StageRewardUpdated += OnStageRewardUpdated;
            rewardPanel.UpdateLayout();
            base.Open();
        }

        protected override void Close()
        {
            LoginServer.StageRewardUpdated -= OnStageRewardUpdated;
            base.Close();
        }

        private void DeactivateContent()
        {
            finishButton.SetActive(false);
            rewardPanel.DeactivateCounters();
        }


        [UsedImplicitly]
        public void Update()
        {
            // Counters only advance while the dialog is actually shown.
            if (!Content.activeInHierarchy)
            {
                return;
            }

            rewardPanel.UpdateCurrencyCounters();

            if (rewardPanel.IsCurrencyCounterFinished())
            {
                finishButton.SetActive(true);
            }
        }

        public void OnLevelEnd()
        {
            Singleton<Sound>.Instance.PlayClick();
            // Close is passed as the callback for when the return to the origin scene finishes.
            StartCoroutine(Stage.Instance.ReturnToOriginScene(Close));
        }
    }
}
