/*
 * Builds debug text for any rule. It tests the rule against each rule interface in turn and
 * appends the fields each one exposes. A rule that implements several interfaces therefore shows
 * all of their fields, always in the same order. AppendList is public and is also used here for
 * the upgrade list.
 */
using System.Collections.Generic;
using System.Text;

namespace TrollsModel.Rules
{
	public static class ToStringUtil
	{
		/// <summary>
		/// Each field is appended as a space, its name, an equals sign and its value, and any extra
		/// text goes before the closing brace; e.g. Name Archer with SortOrder 2 gives {
		/// Name=Archer SortOrder=2}.
		/// </summary>
		public static string ToString(object rule, string append=null)
		{
			StringBuilder sb = new StringBuilder("{");
			
			INamedRule namedRule = rule as INamedRule;
			if (namedRule != null)
			{
				AppendObject("Name", namedRule.Name, sb);
			}
			ILevel levelRule = rule as ILevel;
			if (levelRule != null)
			{
				AppendObject("Level", levelRule.Level, sb);
			}
			IUpgradeName upgradeRule = rule as IUpgradeName;
			if (upgradeRule != null)
			{
				AppendObject("UpgradeName", upgradeRule.UpgradeName, sb);
			}
			IIndexedRule indexed = rule as IIndexedRule;
			if (indexed != null)
			{
				AppendObject("Index", indexed.Index, sb);
			}
			ISortOrder order = rule as ISortOrder;
			if (order != null)
			{
				AppendObject("SortOrder", order.SortOrder, sb);
			}
			IChanceRule chance = rule as IChanceRule;
			if (chance != null)
			{
				AppendObject("Chance", chance.Chance, sb);
			}
			ITimedRule timed = rule as ITimedRule;
			if (timed != null)
			{
				AppendObject("Delay", timed.Delay, sb);
			}
			ITypedRule typed = rule as ITypedRule;
			if (typed != null)
			{
				AppendObject("Type", typed.Type, sb);
			}
			IPlayerEntityRule cost = rule as IPlayerEntityRule;
			if (cost != null)
			{
				// The MojoCost value is printed under the label FoodCost, and the group is wrapped
				// in PlayerEntity=[ and ].
				sb.Append("PlayerEntity=[ ");
				AppendObject("FoodCost", cost.MojoCost, sb);
				AppendObject("GemCost", cost.GemCost, sb);
				AppendObject("RechargeTime", cost.RechargeTime, sb);
				AppendObject("InitialRechargeTime", cost.InitialRechargeTime, sb);
				sb.Append(" ]");
			}

			ITargetingRule targettingRule = rule as ITargetingRule;
			if (targettingRule != null)
			{
				AppendObject("Targeting", targettingRule.Targeting, sb);
			}

			ILevelUpgradeRule levelUpgrade = rule as ILevelUpgradeRule;
			if (levelUpgrade != null)
			{
				// AppendList ends with a line break, so a rule with upgrades prints on more than
				// one line.
				AppendList("Upgrades", levelUpgrade.Upgrades, sb);
			}

			if (append != null)
			{
				sb.Append(" ");
				sb.Append(append);
			}

			sb.Append("}");
			return sb.ToString();
		}

		private static void AppendObject(string name, object obj, StringBuilder sb)
		{
			sb.Append(" ");
			sb.Append(name);
			sb.Append("=");
			sb.Append(obj);
		}

		/// <summary>
		/// Items are separated by single spaces and the trailing space is trimmed. Items a and b
		/// give two spaces, Upgrades=[a b] and a newline; an empty list gives [], and a null list
		/// gives [null].
		/// </summary>
		public static void AppendList<T>(string name, List<T> list, StringBuilder sb)
		{
			sb.Append("  ");
			sb.Append(name);
			sb.Append("=[");
			if (list != null)
			{
				foreach (T rule in list) sb.Append(rule).Append(" ");
				if (list.Count > 0) sb.Length -= 1;
			}
			else
			{
				sb.Append("null");
			}
			sb.AppendLine("]");
		}
	}
}
