/*
 * Budget categories Normal (0) and Special (1), used as dictionary keys in budget rules.
 */
namespace TrollsModel.Rules
{
    public enum BudgetType
    {
        Normal,
        Special,
    }
}
