/*
 * Buff conditions: HasBuff is 0 and NotHasBuff is 1.
 */
namespace TrollsModel.Rules
{
    public enum BuffConditionType
    {
        HasBuff = 0,
        NotHasBuff = 1,
    }
}
