/*
 * Opens the profile part selector for the configured part, passing the enum's name such as "Logo".
 */
using UnityEngine;

public class ProfilePartButton : Brimedor.AbstractButton 
{
    public enum PartType
    {
        Back,
        Logo,
        Front
    }

    [SerializeField] private PartType partType;

    public override void OnClick()
    {
        Brimedor.SceneService.LoadProfilePartSelector(partType.ToString());
    }
}
