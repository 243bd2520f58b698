/*
 * VillageEntity is one tappable object in the village, and its behaviour comes from a
 * VillageEntityRule assigned at runtime. Most properties read that rule and fall back to empty,
 * None, false or null when it is unassigned. The building properties chain from the rule's upgrade
 * name to an Upgrades lookup and then to the UpgradeRule. Create takes a pooled
 * VillageEntitySettings under this entity's Transform and wires its button to OnClick, and Destroy
 * hands it back to the pool before destroying the GameObject. Graphics registered through
 * AddGraphics are the ones ColorGraphics, Select and Deselect work on.
 */
namespace Brimedor.Village
{
	using System;
	using UnityEngine;
	using TrollsModel;
	using UnityEngine.UI;
	using RectTransform = UnityEngine.RectTransform;
	using System.Collections.Generic;
	using UnityEngine.Events;
	using StateMachine;
	using TrollsModel.Rules;
	using TrollsModel.TutorialRules;

    public class VillageEntity : BehaviourExt
    {
		/// <summary>
		/// NonSerialized, so it is not stored with the scene or prefab and must be assigned through
		/// VillageEntityRule before Create and the rule-based properties give real values.
		/// </summary>
		[NonSerialized]
		private VillageEntityRule villageEntityRule;

        /// <summary>
        /// Null until Create assigns the pooled settings, which is why the point properties below
        /// check it.
        /// </summary>
        [NonSerialized]
        private VillageEntitySettings settings;

		/// <summary>
		/// Holds the graphics of entity
		/// </summary>
		private List<Graphic> graphics = new List<Graphic>();

	    #region Properties
        /// <summary>
        /// Gets the village entity Rule
        /// </summary>
        public VillageEntityRule VillageEntityRule
        {
            get { return villageEntityRule; }
            set { villageEntityRule = value; }
        }

        /// <summary>
		/// Gets the campaign name of the entity
		/// </summary>
		public string CampaignName
		{
			get { return VillageEntityRule != null ? VillageEntityRule.CampaignName : string.Empty; }
		}

        public CampaignRule CampaignRule
        {
            get
            {
                if (!IsCampaign)
                {
                    return null;
                }

                // IsCampaignAvailable and ComingSoon treat a null result here as the campaign rule
                // being missing.
                return Rules.Campaigns.TryGetValue(CampaignName);
            }
        }

		/// <summary>
        /// Gets the UpgradeType of the entity from rule, if undefined returns None
		/// </summary>
        public UpgradeType UpgradeType
        {
            get { return VillageEntityRule != null ? VillageEntityRule.UpgradeType : UpgradeType.None; }
        }

        /// <summary>
        /// Gets the Building name from rule, if undefined returns string empty
        /// </summary>
        public string BuildingName
        {
			get { return VillageEntityRule != null ? VillageEntityRule.UpgradeName : string.Empty; }
        }

        public Upgrade Upgrade
        {
            get
            {
                if (!IsBuilding)
                {
                    return null;
                }

                // Non-buildings return null quietly, but a building with no upgrade name or an
                // unknown name logs an error and also returns null. The lookup runs again on every
                // read.
                string upgradeName = BuildingName;

                if (string.IsNullOrEmpty(upgradeName))
                {
                    Log.ErrorNullRef("VillageEntity", "buildingName", null);
                    return null;
                }

                Upgrade upgrade = Upgrades.Instance.Upgrade(upgradeName);

                if (upgrade == null)
                {
                    Log.Error("VillageEntity", "No upgrade found for building '" + upgradeName + "'.", null);
                }

                return upgrade;
            }
        }

        /// <summary>
		/// Gets the name of the upgraded entity
		/// </summary>
		public string UpgradedEntityName
		{
		    get
		    {
		        if (!IsBuilding)
		        {
		            return null;
		        }

		        // Read through UpgradeRule, which repeats the Upgrade lookup.
		        return UpgradeRule.UpgradedEntityName;
		    }
		}

		/// <summary>
		/// Gets the upgrade rule of the building
		/// </summary>
        public UpgradeRule UpgradeRule
        {
            get
            {
                // Passes the Upgrade result straight to Upgrades.UpgradeRule, so each read does
                // the name lookup again.
                return IsBuilding ? Upgrades.UpgradeRule(Upgrade) : null;
            }
        }

        public Transform HarvestNumberPoint
        {
            // HarvestNumberPoint, UpgradeCompletePoint and GizmoSize give null before Create. The
            // other points fall back to the entity's own Transform, so they always return a usable
            // anchor.
            get { return Settings != null ? Settings.HarvestNumberPoint : null ; }
        }

        public Transform StatusIconPoint
        {
            get { return Settings != null ? Settings.StatusIconPoint : Transform; }
        }

        public Transform PadlockPoint
        {
            get { return Settings != null ? Settings.PadlockPoint : Transform; }
        }

        public RectTransform UpgradeCompletePoint
        {
            get { return Settings != null ? Settings.UpgradeCompletePoint : null; }
        }

        public Transform GroundPoint
        {
            get { return Settings != null ? Settings.GroundPoint : Transform; }
        }

        public Transform ArrowPoint
        {
            get { return Settings != null ? Settings.ArrowPoint : Transform; }
        }

        public RectTransform GizmoSize
        {
            get { return Settings != null ? Settings.GizmoSize : null; }
        }

        #region Boolean Properties

        /// <summary>
        /// Gets whether or not this entity is a building
        /// </summary>
        public bool IsBuilding
        {
            get
            {
                return VillageEntityRule != null && VillageEntityRule.IsBuilding;
            }
        }

        public bool IsCampaign
        {
            get
            {
                return VillageEntityRule != null && VillageEntityRule.IsCampaign;
            }
        }

		public string NameKey
		{
			get
			{
				return VillageEntityRule != null ? VillageEntityRule.NameLocalizationKey : null;
			}
		}

        public string SelectionSound
        {
            get
            {
                return VillageEntityRule != null ? VillageEntityRule.SelectionSound : null;
            }
        }

        public string ConstructionSiteSound
        {
            get
            {
                return VillageEntityRule != null ? VillageEntityRule.ConstructionSiteSound : null;
            }
        }

            #endregion

        public VillageEntityGizmo Gizmo { get; set; }

        public VillageEntitySettings Settings
        {
            get
            {
                return settings;
            }
            // Protected, so outside code can read Settings but only this class and subclasses
            // replace it; here only Create assigns it.
            protected set { settings = value; }
        }

        public ShopType ShopType
        {
            get
            {
                return VillageEntityRule != null ? VillageEntityRule.ShopType : ShopType.None;
            }
        }

	    public bool IsShop
	    {
	        get
            {
                return (ShopType != ShopType.None);
            }
	    }

        public bool IsLeague
        {
            get
            {
                return VillageEntityRule != null && VillageEntityRule.League;
            }
        }

        public bool IsChallenge
        {
            get
            {
                return VillageEntityRule != null && VillageEntityRule.Challenge;
            }
        }

        public bool IsCampaignAvailable
        {
            get
            {
                return CampaignRule != null;
            }
        }

        public TutorialElement TutorialElement
        {
            // Unlike the point properties it reads the field with no null check, so it is only
            // valid after Create.
            get { return settings.TutorialElement; }
        }

		/// <summary>
        /// Gets whether or not this entity is coming soon
		/// </summary>
		public bool ComingSoon
		{
			get
			{
				// The checks run in order: the rule's own flag wins, then the campaign's first
				// chapter, then the building's upgrade rule, and anything else is false.
				if (VillageEntityRule != null && VillageEntityRule.ComingSoon)
				{
					return true;
				}

				if (IsCampaign)
				{
                    // A campaign entity whose rule lookup fails logs and counts as not coming
                    // soon.
                    if (CampaignRule == null)
				    {
                        Log.Error("VillageEntity", "Missing campaign rule for " + name, null);
				        return false;
				    }

                    // Only the first chapter decides. If chapter 0 is not flagged, the campaign is
                    // not coming soon, whatever later chapters say.
                    CampaignChapterRule firstChapter = CampaignRule.Chapters[0];

					return firstChapter != null && firstChapter.ComingSoon;
				}

			    if (IsBuilding)
			    {
                    return UpgradeRule.ComingSoon;
			    }

                return false;
			}
		}
		#endregion Properties

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		public virtual void Create()
		{
			// Settings is assigned before its Button is touched, so Create is the call that makes
			// Settings and TutorialElement usable.
			Settings = PoolService.Get(VillageEntityRule, Transform, true);
            // Clearing first means a reused settings object, or a second Create, still ends up
            // with exactly one OnClick listener.
            Settings.Button.onClick.RemoveAllListeners();
            Settings.Button.onClick.AddListener(OnClick);
		}

        /// <summary>
        /// Handle the event where the panel gets destroyed
        /// </summary>
        public virtual void Destroy()
        {
            // Unity's bool conversion is false for a null or destroyed object, so only a live
            // settings object goes back to the pool.
            if (Settings)
            {
                PoolService.Put(VillageEntityRule, Settings);
            }

            UnityEngine.Object.Destroy(GameObject);
        }

        /// <summary>
        /// Adds the graphics to the list of colored Graphics
        /// </summary>
        protected void AddGraphics(Graphic[] graphics)
        {
            // Appends without removing duplicates, so callers use ClearGraphics before registering
            // a fresh set.
            this.graphics.AddRange(graphics);
        }

        /// <summary>
        /// Clears the graphics of the it's content
        /// </summary>
        protected void ClearGraphics()
        {
            graphics.Clear();
        }

		/// <summary>
		/// Handles the click event for the entity
		/// </summary>
		public void OnClick()
		{
			// The panel learns of the click before the sound is chosen and played.
			VillageEntityPanel.Instance.ClickEntity(this);

            var sound = ConstructionSiteSound;

		    // The construction-site sound plays only for a building whose upgrade is at level 0
		    // and whose sound is set. For example, a level 0 building with that sound set plays
		    // it, while a level 1 building, a non-building or an empty sound falls back to
		    // SelectionSound.
		    if (Upgrade == null ||
		        Upgrade.Level > 0 ||
		        string.IsNullOrEmpty(sound))
		    {
                sound = SelectionSound;
		    }

            Sound.Instance.Play(sound);
		}

		/// <summary>
        /// Sets all the entities graphics to the color passed in
		/// </summary>
		protected void ColorGraphics(Color color)
		{
			for (int i = 0; i < graphics.Count; i++)
			{
				Graphic graphic = graphics[i];

			    if (graphic != null)
			    {
					// Fades over 0.2 seconds, ignoring time scale so it still runs while the game
					// is paused, and blends alpha as well as RGB.
					graphic.CrossFadeColor(color, 0.2f, true, true);
			    }
			}
		}

		/// <summary>
		/// Selects this instance.
		/// </summary>
		public void Select()
		{
			for (int i = 0; i < graphics.Count; i++)
			{
				Graphic graphic = graphics[i];
				
				if (graphic != null)
				{
					// Adds a new Outline on each call. Deselect is the counterpart and removes the
					// Outline it finds on each graphic.
					Outline outline = graphic.gameObject.AddComponent<Outline>();

					outline.effectColor = Color.red;
					// The red outline is offset 6 units on both axes.
					outline.effectDistance = new Vector2(6, 6);
				}
			}
		}

		/// <summary>
		/// Deselects this instance.
		/// </summary>
		public void Deselect()
		{
			for (int i = 0; i < graphics.Count; i++)
			{
				Graphic graphic = graphics[i];
				
				if (graphic != null)
				{
					// Looks up the Outline that Select added on each live graphic and destroys it.
					Destroy(graphic.gameObject.GetComponent<Outline>());
				}
			}
		}

		/// <summary>
		/// Harvest the entity
		/// </summary>
		public virtual void HarvestEntity()
		{
		    
		}
	}	
}
