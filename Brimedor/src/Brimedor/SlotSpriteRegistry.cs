namespace Brimedor
{
    /// <summary>
    /// The unit and spell slot icons, named as their upgrade rules.
    /// </summary>
    public class SlotSpriteRegistry : NamedSpriteRegistry<SlotSpriteRegistry>
    {
    }
}
