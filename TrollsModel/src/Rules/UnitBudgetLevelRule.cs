/*
 * Associates a budget selection group with one power level, exposed through IPowerLevelFilter.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class UnitBudgetLevelRule : IPowerLevelFilter
    {
        [ProtoMember(1)]
        public int PowerLevel { get; set; }
        
        [ProtoMember(2)]
        public BudgetSelectionGroupRule Budget;
    }
}
