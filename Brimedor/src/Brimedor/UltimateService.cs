/*
 * Exposes every spell rule as an ultimate-type upgrade entity, and reports no spell rule as
 * belonging to any category.
 */
using System.Collections.Generic;
using TrollsModel.Rules;

namespace Brimedor
{
	public class UltimateService : AbstractEntityService<UltimateService, SpellRule>
	{
		#region implemented abstract members of AbstractEntityService
		public override IEnumerable<SpellRule> All()
		{
			return Rules.Spells.Values;
		}
		
		protected override UpgradeType Type()
		{
			return UpgradeType.Ultimate;
		}		
		
		public override bool IsCategory(SpellRule rule, string category)
		{
			return false;
		}
		#endregion
	}
}
