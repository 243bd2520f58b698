namespace Brimedor
{
    /// <summary>
    /// The skill icons, named as the upgrades' icon names.
    /// </summary>
    public class SkillIconRegistry : NamedSpriteRegistry<SkillIconRegistry>
    {
    }
}
