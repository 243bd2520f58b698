/*
 * Serializable entry mapping a loot type and ids to a name, sprite and color.
 */
using UnityEngine;
using TrollsModel.Rules;

[System.Serializable]
public class LootIcon
{
    public string name;
    public LootContentType type;
    public UpgradeId subId;
    public int itemId;
    public Sprite icon;
    public Color color;
}
