/*
 * Shows a resource pickup icon again after a cooldown. Update reveals the content once Count is
 * positive and timeBeforeOpen seconds have passed since the last Harvest. Show schedules Play
 * after a random delay of up to a second, and Harvest cancels that pending Play and hides the
 * content.
 */
using JetBrains.Annotations;
using Brimedor;
using UnityEngine;

namespace Brimedor.Village
{
    public class ResourceIcon : BehaviourExt
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private float timeBeforeOpen = 10;

        [SerializeField]
        private GameObject content;

        [SerializeField]
        private ParticleSystem particles;
        
        /// <summary>
        /// While this is zero or less, Update never reveals the icon.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Holds 0 until the first Harvest, so before any harvest the icon can appear once game
        /// time passes timeBeforeOpen.
        /// </summary>
        private float timeHarvested;

        public bool IsActive { get { return content.activeSelf; } }

        private void Show()
        {
            // The IsInvoking check stops repeated Invoke calls while the delay is pending, so Play
            // runs once per reveal.
            if (!content.activeSelf && !IsInvoking("Play"))
            {
                Invoke("Play", Random.Range(0f, 1f));
            }
        }

        [UsedImplicitly]
        private void Play()
        {
            content.SetActive(true);
            animator.Play("Open");
            if (particles)
            {
                particles.Play(true);
            }
        }

        public void Hide()
        {
            if (content.activeSelf)
            {
                content.SetActive(false);
            }
            if (particles)
            {
                particles.Stop(true);
            }
        }

        public void Harvest()
        {
            timeHarvested = Time.time;
            // The pending Play is cancelled first, so a reveal already scheduled cannot reopen the
            // icon right after a harvest.
            CancelInvoke("Play");
            Hide();
        }

        [UsedImplicitly]
        public void Update()
        {
            // Harvesting at time 100 with timeBeforeOpen 10 keeps the icon hidden until game time
            // passes 110. It then appears 0 to 1 second later.
            if (Count > 0 && !content.activeSelf && Time.time > timeHarvested + timeBeforeOpen)
            {
                Show();
            }
        }
    }
}
