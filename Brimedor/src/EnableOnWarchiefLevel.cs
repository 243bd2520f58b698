/*
 * Shows the content object only while warchief experience is at least the serialized minimum,
 * rechecking whenever the profile's warchief data updates.
 */
using JetBrains.Annotations;

using Brimedor.Village.UI;

using TrollsModel;

using UnityEngine;

public class EnableOnWarchiefLevel : MonoBehaviour
{
    [SerializeField]
    private GameObject content;

    [SerializeField]
    private int MinimumWarchiefExperience = 1;

    [UsedImplicitly]
    private void OnEnable()
    {
        ProfileDataSource.WarchiefUpdated += this.UpdateContent;
        this.UpdateContent();
    }

    [UsedImplicitly]
    private void OnDisable()
    {
        ProfileDataSource.WarchiefUpdated -= this.UpdateContent;
    }


    /// <summary>
    /// Compares experience, not level, so with the default minimum of 1 the content stays hidden at
    /// 0 experience.
    /// </summary>
    private void UpdateContent()
    {
        bool shouldBeEnabled= Warchief.WarchiefExperience >= MinimumWarchiefExperience;
        content.SetActive(shouldBeEnabled);
    }
}
