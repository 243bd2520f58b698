/*
 * Base for per-entity debug labels: each frame Update checks the entity, shows or hides Content by
 * IsRendering, and only while shown asks the subclass's UpdateText for the label string.
 */
using JetBrains.Annotations;

using Brimedor.Village;

using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug
{
    public abstract class DebugVillageText : BehaviourExt
    {
        [SerializeField]
        private GameObject content;

        [SerializeField]
        private Text label;

        public GameObject Content
        {
            get
            {
                return content;
            }

            set
            {
                content = value;
            }
        }

        public Text Label
        {
            get
            {
                return label;
            }

            set
            {
                label = value;
            }
        }

        public VillageEntity VillageBuildingEntity { get; set; }

        protected abstract string UpdateText(VillageEntity entity);

        [UsedImplicitly]
        public void Update()
        {
            // An entity without an upgrade returns early here, so Content keeps whatever active
            // state it last had.
            if (VillageBuildingEntity == null)
            {
                return;
            }

            if (VillageBuildingEntity.Upgrade == null)
            {
                return;
            }

            bool isRendering = IsRendering(VillageBuildingEntity);

            // Content is optional, but Label is used without a check and must be assigned.
            if (Content != null)
            {
                Content.SetActive(isRendering);
            }

            if (!isRendering)
            {
                return;
            }

            Label.text = UpdateText(VillageBuildingEntity);
        }

        /// <summary>
        /// The default shows every label whenever VillageBuildingInfo is on; overrides can decide
        /// per entity.
        /// </summary>
        protected virtual bool IsRendering(VillageEntity entity)
        {
            return Singleton<DebugSettings>.Instance.VillageBuildingInfo;
        }
    }
}
