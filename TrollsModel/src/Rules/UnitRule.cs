/*
 * Holds one unit's serialized definition and fills in defaults after loading. PostProcess sets
 * default icon names. It names and indexes each entry of Levels after the unit and links the level
 * upgrades. It then rebuilds the sound paths from Name and supplies textures, a death rule and a
 * projectile reaction when the data leaves them out. Localization keys are built from Name on
 * first read and then cached.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UnitRule : INamedRule, IIconName, IOfferIconName, ISortOrder, IPostProcess, ILocalizedName, ILocalizedDesc, IContainsLevels<UnitLevelRule>, ISelectable
	{
		/// <summary>
		/// Filled on the first read of the key properties; a later change to Name does not update
		/// them.
		/// </summary>
		private string nameLocalizationKey;
		private string descLocalizationKey;

		public string NameLocalizationKey {
			get {
				if (string.IsNullOrEmpty(nameLocalizationKey)) {
					// E.g. Name Archer gives UNIT_ARCHER_NAME; the description key is built the
					// same way but ends in _DESC.
					nameLocalizationKey = "UNIT_" + Name.ToUpperInvariant() + "_NAME";
				}
				return nameLocalizationKey;
			}
		}

		public string DescLocalizationKey {
			get {
				if (string.IsNullOrEmpty(descLocalizationKey)) {
					descLocalizationKey = "UNIT_" + Name.ToUpperInvariant() + "_DESC";
				}
				return descLocalizationKey;
			}
		}

		#region Properties

		[ProtoMember(1)]
		public string Name { get; set; }
		[ProtoMember(2)]
		public string IconName { get; set; }
		[ProtoMember(3)]
		public List<UnitLevelRule> Levels { get; set; }

		[ProtoMember(4)]
		public string Prefab;
		[ProtoMember(5)]
		public UnitSide Side;
		[ProtoMember(6)]
		public int SortOrder { get; set; }
		[ProtoMember(7)]
		public UnitClass Class { get; set; }
		[ProtoMember(8)]
		public float Width;
		[ProtoMember(9)]
		public float Height;
		[ProtoMember(10)]
		public List<string> Categories { get; set; }
		[ProtoMember(14)]
		public string ImpactSoundTag;
		[ProtoMember(17)]
		public Dictionary<string, string> Renderers;

		[ProtoMember(20)]
		public UnitAnimationRule Animations { get; set; }
		[ProtoMember(22)]
		public float VikingSpawnXOffset { get; set; }
		[ProtoMember(27)]
		public UnitSoundRule Sounds { get; set; }

		[ProtoMember(29)]
		public TileRule Tile { get; set; }
		[ProtoMember(31)]
		public bool Selectable { get; set; }
		[ProtoMember(32)]
		public List<UnitTexture> Textures { get; set; }
		[ProtoMember(33)]
		public AttachedUnitRule AttachedUnit { get; set; }
		[ProtoMember(34)]
		public bool Immovable { get; set; }
		[ProtoMember(35)]
		public string OfferIconName { get; set; }
		[ProtoMember(36)]
		public UnitLayer Layer;
		[ProtoMember(37)]
		public List<UnitDeathRule> Deaths { get; set; }
		[ProtoMember(39)]
		public string TutorialStage { get; set; }
		[ProtoMember(40)]
		public ProjectileReaction ProjectileReaction { get; set; }

		#endregion

		#region Interface IPostProcess

		public void PostProcess()
		{
			// Passes the unit both as the named parent and as the container of its Levels.
			PostProcessUtil.PostProcess(this, this);

			// Replaces any Sounds read from the data with paths derived from Name.
			Sounds = new UnitSoundRule { Name = Name };
			Sounds.PostProcess();

			// A null or empty texture list gets three defaults, in order: normal, damaged, death.
			if (Textures == null || Textures.Count == 0)
			{
				Textures = new List<UnitTexture>(3);
				Textures.Add(UnitTexture.DefaultNormal);
				Textures.Add(UnitTexture.DefaultDamaged);
				Textures.Add(UnitTexture.DefaultDeath);
			}

			// With no death rules, a single regular death is added that uses the Death animation,
			// sets FadeWaitForClip and has a FadeDuration of 0.10.
			if (Deaths == null || Deaths.Count == 0)
			{
				Deaths = new List<UnitDeathRule>();
				Deaths.Add(new UnitDeathRule
				{
					Death = Death.Regular,
					Animation = "Death",
					FadeWaitForClip = true,
					FadeDuration = 0.10f
				});
			}

			// None is treated as unset and becomes Impact.
			if (ProjectileReaction == ProjectileReaction.None)
			{
				ProjectileReaction = ProjectileReaction.Impact;
			}
		}

		#endregion

		#region Overriden methods

		public override string ToString()
		{
			return ToStringUtil.ToString(this);
		}
		#endregion
	}
}
