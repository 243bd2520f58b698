/*
 * When the button is clicked, the village camera's view is captured through CaptureAndBlur at a
 * quarter of its pixel size. The scene named by the configured scene state then starts loading
 * with that capture. When loading calls back, the onDone event fires.
 */
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.StateMachine
{
    public class SetSceneOnClick : AbstractButton
    {
        [SerializeField]
        private SceneState sceneState;
        
        [SerializeField]
        private UnityEvent onDone;

        public override void OnClick()
        {
            GameScene nextScene = SceneService.FindScene( this.sceneState.Scene );
            var camera = VillageOverlay.Instance.VillageCamera;
            // Integer division sets the capture size, so a 1920 by 1080 camera gives 480 by 270
            // and any remainder is dropped.
            var capture = DownscaleAndBlur.Instance.CaptureAndBlur(camera, camera.pixelWidth / 4, camera.pixelHeight / 4, "UI");
            nextScene.LoadAsync(capture, Done, null );
        }

        private void Done()
        {
            if ( this.onDone != null )
            {
                this.onDone.Invoke();
            }
        }
    }
}
