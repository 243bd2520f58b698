/*
 * Shows and hides a popup's content object as its state is toggled, and keeps an open flag in step
 * with it. Toggle acts only on a real change: it calls Open when the popup is closed and asked to
 * open, and Close when it is open and asked to close. Open activates Content, marks the popup
 * open, calls the optional dialog panel's Open, and shows the currency panel when the scene root
 * asks for it. Close hides the currency panel and hands TurnOff to the dialog panel as its close
 * callback, so Content is deactivated only when that callback runs. Start waits until
 * WaitForRulesAndProgress.Wait clears, then turns the popup off.
 */
using System.Collections;
using JetBrains.Annotations;
using Brimedor;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor
{
    public class StateDialogSingleton<TPopup> : AbstractStateSingleton<TPopup> where TPopup : class
    {
        [RequiredField,  SerializeField]
        protected DialogPanel dialogPanel;
        
        /// <summary>
        /// Gets the dialog panel.
        /// </summary>
        /// <value>The dialog panel.</value>
        public DialogPanel DialogPanel
        {
            get { return this.dialogPanel; }
        }
        
        private SceneRoot root;

        /// <summary>
        /// The SceneRoot is looked up in the parent hierarchy on first use and cached. A null
        /// result is not cached, so the lookup runs again on the next access.
        /// </summary>
        private SceneRoot Root
        {
            get
            {
                if (this.root == null)
                {
                    this.root = this.GetComponentInParent<SceneRoot>();
                }

                return this.root;
            }
        }

        private bool isOpen;
        public bool IsOpen
        {
            get { return this.isOpen; }
            protected set
            {
                if (this.isOpen == value) return;
                
                this.isOpen = value;
            }
        }
        
        /// <summary>
        /// Initialize singleton instance.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // Gives the dialog panel the current Scene.State and the content's layer, so it starts
            // in step with the content it wraps.
            if (this.DialogPanel != null)
            {
                this.DialogPanel.UpdateFSMState(Scene.State);
                this.DialogPanel.UpdateLayer(this.Content.layer);
            }
        }

        /// <summary>
        /// Passes the rule's Force, Arrow, Focus and Tap settings along with the text key. Without
        /// a dialog panel the call does nothing.
        /// </summary>
        protected void ShowTutorialAtCloseButton(TutorialActionRule action, string textKey)
        {
            if (this.DialogPanel != null)
            {
                this.DialogPanel.ShowTutorialAtCloseButton(action.Force,
                    action.Arrow,
                    action.Focus,
                    action.Tap,
                    textKey);
            }
        }

        protected void ShowTutorialAtBackButton(TutorialActionRule action, string textKey)
        {
            if (this.DialogPanel != null)
            {
                this.DialogPanel.ShowTutorialAtBackButton(action.Force,
                    action.Arrow,
                    action.Focus,
                    action.Tap,
                    textKey);
            }
        }

        /// <summary>
        /// The request is compared with IsOpen, so a repeated request is ignored. For example,
        /// Toggle(true) while the popup is already open does not call Open again.
        /// </summary>
        protected override void Toggle(bool toggle)
        {
            if (!this.IsOpen && toggle)
            {
                this.Open();
            }
            else if (this.IsOpen && !toggle)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Yields one frame at a time while WaitForRulesAndProgress.Wait is true, then calls
        /// TurnOff. Until then, Content keeps whatever active state it had.
        /// </summary>
        [UsedImplicitly]
        public override IEnumerator Start()
        {
            while (WaitForRulesAndProgress.Wait)
            {
                yield return null;
            }
            this.TurnOff();
        }

        protected virtual void Open()
        {
            this.Open(null);
        }

        /// <summary>
        /// When Content is missing, the method logs and returns before IsOpen changes, so the popup
        /// stays marked closed. The finished callback goes only to the dialog panel; without a
        /// panel it is never called.
        /// </summary>
        protected void Open(UnityAction finished)
        {
            if (this.Content == null)
            {
                Log.ErrorNullRef( "GUI", "Content", this );
                return;
            }
            
            this.Content.SetActive(true);
            this.IsOpen = true;
            
            if (this.DialogPanel != null)
            {
                this.DialogPanel.Open(finished);
            }

            if (this.Root.ShowCurrency)
            {
                CurrencyPanel.Show();
            }
        }

        /// <summary>
        /// This is also the dialog panel's close callback. It clears IsOpen and deactivates Content
        /// but leaves the currency panel alone; Close hides it before this runs.
        /// </summary>
        protected virtual void TurnOff()
        {
            if (this.Content == null)
            {
                Log.ErrorNullRef( "GUI", "Content", this );
                return;
            }
            
            this.IsOpen = false;
            this.Content.SetActive(false);
        }

        /// <summary>
        /// Returns at once when the popup is not open. With a dialog panel, IsOpen stays true until
        /// the panel invokes TurnOff, so a Toggle(true) during that wait does not reopen the popup.
        /// </summary>
        protected virtual void Close()
        {
            if (!this.IsOpen) return;

            if (this.Root.ShowCurrency)
            {
                CurrencyPanel.Hide();
            }
            
            if (this.DialogPanel != null)
            {
                this.DialogPanel.Close(TurnOff);
            }
            else
            {
                this.TurnOff();
            }
        }
    }
}
