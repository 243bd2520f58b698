/*
 * Lists every color option from ProfileDataSource in a grid dialog. The first Open instantiates
 * one color prefab per option, hands each cell its index and this panel, and parents it under the
 * grid; later opens reuse those cells. Each Open then sets the dialog background to the
 * RenderTexture held as UI stack context for this scene state. OnBackButton, which the entries
 * call after a choice, pops this dialog and loads the profile with the panel camera.
 */
using System.Collections;
using System.Collections.Generic;
using Brimedor.Db;

using Brimedor.Village.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
    using JetBrains.Annotations;

    public class WarchiefSelectColorPanel : StateDialogSingleton<WarchiefSelectColorPanel>, WarchiefSelectPanel
    {
        #region Fields

        [SerializeField]
        private Camera panelCamera;

        [SerializeField]
        private GameObject colorPrefab;

        [SerializeField]
        private GridLayoutGroup grid;

        /// <summary>
        /// Set after the first MakePrefabs so reopening does not add a second set of cells.
        /// </summary>
        private bool dataRead;

        #endregion

        #region Public Properties

        public Camera PanelCamera
        {
            get
            {
                return this.panelCamera;
            }

            set
            {
                this.panelCamera = value;
            }
        }

        #endregion

        protected override void Open()
        {
            if (!this.dataRead)
            {
                this.MakePrefabs();
                this.dataRead = true;
            }

            base.Open();

            object obj = UIStack.Stack.GetContext(this.Scene.State);
            // A context that is not a RenderTexture, or no context at all, leaves the background
            // texture null.
            RenderTexture renderTexture = obj as RenderTexture;
            this.DialogPanel.Background.texture = renderTexture;
        }

        private void MakePrefabs()
        {
            int maxCount = Singleton<ProfileDataSource>.Instance.ColorOptions.Length;

            if (maxCount > 0)
            {
                for (int i = 0; i < maxCount; i++)
                {
                    GameObject p = Instantiate(this.colorPrefab);
                    p.GetComponent<WarchiefColorEntry>().InstantiatePrefab(i, this);

                    p.transform.SetParent(grid.transform, false);
                }
            }
        }

        public void OnBackButton()
        {
            this.PopSelf();
            SceneService.LoadProfile(this.panelCamera, null, null);
        }
    }
}
