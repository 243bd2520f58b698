/*
 * Consumable item kinds: None at 0 and AddExperience at 1.
 */
namespace TrollsModel.Rules
{
    public enum ConsumableItemType
    {
        None = 0,
        AddExperience = 1,
    }
}
