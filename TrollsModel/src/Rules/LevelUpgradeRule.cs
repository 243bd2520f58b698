/*
 * UpgradeValue pairs an old and a new number and derives their difference; LevelUpgradeRule names
 * an upgrade effect with its unlock level, icon and list of UpgradeValue entries. LevelUpgradeRule
 * derives localization keys from Name and builds two argument arrays from Values for formatted
 * text, one with only the new values and one with each new value followed by its delta. Keys and
 * arrays are computed on first read and then cached.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class UpgradeValue
    {
        [ProtoMember(3)]
        public float OldValue { get; set; }

        [ProtoMember(4)]
        public float Value { get; set; }

        /// <summary>
        /// Example: OldValue 10, Value 12.5 gives Delta 2.5. ShowDelta compares against
        /// float.Epsilon, the smallest positive float, so any nonzero difference counts, however
        /// small.
        /// </summary>
        public float Delta { get { return Value - OldValue; } }
        public bool ShowDelta { get { return Math.Abs(this.Delta) > float.Epsilon; } }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("{");
            // Parts are joined without separators, e.g. OldValue 10 and Value 12 give
            // "{OldValue=10Value=12Delta=2ShowDelta=True}".
            sb.Append("OldValue=" + OldValue);
            sb.Append("Value=" + Value);
            sb.Append("Delta=" + Delta);
            sb.Append("ShowDelta=" + ShowDelta);
            sb.Append("}");
            return sb.ToString();
        }
    }

    [ProtoContract(SkipConstructor = true)]
    public class LevelUpgradeRule : INamedRule, ILocalizedName, ILocalizedDesc, IIconName
    {
        [ProtoMember(1)]
        public string Name { get; set; }
        
        [ProtoMember(2)]
        public int UnlockLevel { get; set; }
        
        private object[] localizationValues;

        private string nameLocalizationKey;

        private string upgradeDescLocalizationKey;
        
        public string NameLocalizationKey
        { 
            get
            {
                // Cached on first read; Name "armor" gives "UPGRADE_EFFECT_ARMOR_NAME", and the
                // desc key ends in _DESC instead.
                if (string.IsNullOrEmpty(nameLocalizationKey))
                {
                    nameLocalizationKey = "UPGRADE_EFFECT_" + Name.ToUpperInvariant() + "_NAME";
                }
                return nameLocalizationKey;
            }
        }

        private string descLocalizationKey;

        public string DescLocalizationKey
        { 
            get
            {
                if (string.IsNullOrEmpty(descLocalizationKey))
                {
                    descLocalizationKey = "UPGRADE_EFFECT_" + Name.ToUpperInvariant() + "_DESC";
                }
                return descLocalizationKey;
            }
        }

        [ProtoMember(11)]
        public string IconName { get; set; }

        [ProtoMember(12)]
        public List<UpgradeValue> Values { get; set; }

        public object[] LocalizationValues
        { 
            get
            {
                // Filled once with each Value boxed in list order; Values must be set by then, and
                // later edits to Values or its items are not reflected.
                if (localizationValues == null)
                {
                    localizationValues = new object[Values.Count];

                    for (int i = 0; i < Values.Count; i++)
                    {
                        var upgradeValue = Values[i];
                        localizationValues[i] = upgradeValue.Value;
                    }
                }
                return localizationValues; 
            }
        }

        private object[] upgradeLocalizationValues;

        public object[] UpgradeLocalizationValues
        {
            get 
            {
                if (upgradeLocalizationValues == null)
                {
                    // Twice as long as Values, interleaving value and delta: entries 10→12 and 1→1
                    // give [12, 2, 1, 0], so format slots 0 and 1 belong to the first entry.
                    upgradeLocalizationValues = new object[Values.Count * 2];

                    int index = 0;
                    for (int i = 0; i < Values.Count; i++)
                    {
                        var upgradeValue = Values[i];
                        upgradeLocalizationValues[index++] = upgradeValue.Value;
                        upgradeLocalizationValues[index++] = upgradeValue.Delta;
                    }
                }
                return upgradeLocalizationValues; 
            }
        }

        public override string ToString()
        {
            return ToStringUtil.ToString(this);
        }
    }
}
