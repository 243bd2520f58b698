/*
 * Shows its content object when toggled on and hides it when toggled off. Both go through
 * SetActive, which subclasses can override.
 */
using UnityEngine;

namespace Brimedor
{
    public class StateSingleton<TPanel> : AbstractStateSingleton<TPanel> where TPanel : class
    {
        [SerializeField]
        private GameObject content;

        public GameObject Content
        {
            get { return this.content; }
            set { this.content = value; }
        }
        
        protected override void Toggle(bool toggle)
        {
            if (toggle)
            {
                this.SetActive(true);
            }
            else
            {
                this.SetActive(false);
            }
        }
        
        /// <summary>
        /// Content is used directly, so it must be assigned before any toggle.
        /// </summary>
        protected virtual void SetActive( bool toggle )
        {
            this.Content.SetActive( toggle );
        }
    }
}
