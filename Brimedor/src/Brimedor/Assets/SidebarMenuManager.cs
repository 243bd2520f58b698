namespace Brimedor.Assets
{
    /// <summary>
    /// Remembers which sidebar buttons show their marker, so a button pops only when its marker
    /// comes on, not each time it is shown again.
    /// </summary>
    public class SidebarMenuManager : Singleton<SidebarMenuManager>
    {
        public bool AchievementButtonActive { get; set; }

        public bool ChestButtonActive { get; set; }

        public bool BarracksButtonActive { get; set; }

        public bool WizardTowerButtonActive { get; set; }
    }
}
