/*
 * Displays a village upgrade that is under way. Setting Upgrade fills in the title and progress
 * slider, and Initialize sets up the currency button and passes the entity rule and upgrade to
 * UpdateSource and UpdateTarget. While an upgrade is set, LateUpdate refreshes the slider every
 * frame.
 */
using System;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village
{
	[Serializable]
	public class InProgress : CurrentUpgradeState
	{
		[SerializeField]
		private LocalizedText title;

		[SerializeField]
		private ProgressSlider progress;

		[SerializeField]
		private CurrencyButtonContent button;

		[SerializeField]
		private VillageEntityRule villageEntityRule;

		/// <summary>
		/// This field is not serialized, so it has to be assigned in code after load.
		/// </summary>
		[NonSerialized]
		private Upgrade upgrade;

		public VillageEntityRule VillageEntityRule
		{
			get { return villageEntityRule; }
			set { villageEntityRule = value; }
		}

		public Upgrade Upgrade
		{
			get { return upgrade; }
			set
			{
				upgrade = value;
				// A null upgrade is stored, but the title and slider keep showing their previous
				// values.
				if (value == null)
				{
					return;
				}
				title.Key = value.NameLocalizationKey;
				progress.UpdateUpgrade(value);
			}
		}

		public override void Initialize()
		{
			base.Initialize();
			button.UpdateButton(Upgrade);
			button.SetListener(OnClick);

			UpdateSource(VillageEntityRule);
			UpdateTarget(Upgrade);
		}

		public void LateUpdate()
		{
			if (Upgrade != null)
			{
				progress.UpdateUpgrade(Upgrade);
			}
		}

		private void OnClick()
		{
		}

	}
}
