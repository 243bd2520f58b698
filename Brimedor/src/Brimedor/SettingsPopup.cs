/*
 * Opens the settings dialog through the base class, passing the panel's UpdateLayout, then uses
 * the scene's state context as the dialog background.
 */
using UnityEngine;

namespace Brimedor
{
    public class SettingsPopup : StateDialogSingleton<SettingsPopup>
    {
        [SerializeField]
        private SettingsPanel settingsPanel;
        public SettingsPanel SettingsPanel
        {
            get { return settingsPanel; }
            set { settingsPanel = value; }
        }

		protected override void Open()
        {
            Open(SettingsPanel.UpdateLayout);
			var state = UIStack.Stack.GetContext(Scene.State);
			// The 'as' cast yields null when the context isn't a RenderTexture, which clears the
			// background texture.
			var rt = state as RenderTexture;
			DialogPanel.Background.texture = rt;	
        }
	}
}
