/*
 * Shows an upgrade's spell icon in a MegaImage. CreateSpell acts only on rules whose type equals
 * the serialized upgradeType, and sets the sprite from the icon name SpellService gives. HasSpell
 * is true while a sprite is set. PutSpell clears the sprite and destroys and drops the image's
 * material.
 */
using System;
using Brimedor;
using Brimedor.Village;

using Brimedor.Village.UI;

using Brimedor.UI;
using TrollsModel.Rules;
using UnityEngine.UI;

[Serializable]
public class SpellPreview : ContentPanel
{
    #region Fields

    [UnityEngine.SerializeField]
    private UpgradeType upgradeType;

    [UnityEngine.SerializeField]
    private MegaImage image;

    #endregion

    #region Public Properties

    public bool HasSpell
    {
        get
        {
            return this.image != null && this.image.sprite != null;
        }
    }

    #endregion

    #region Public Methods

    public void SetDecolor(float amount)
    {
        if (this.image != null)
        {
            this.image.DeColor = amount;
        }
    }

    public void PutSpell()
    {
        if (this.image != null)
        {
            this.image.sprite = null;
            UnityEngine.Object.Destroy(this.image.material);
            this.image.material = null;
        }
    }

    #endregion

    public void CreateSpell(UpgradeRule upgradeRule)
    {
        // Rules of another type leave the current sprite as it is.
        if (upgradeRule.Type != this.upgradeType)
            return;

        if (this.image != null)
        {
            var iconName = SpellService.GetIconName(upgradeRule);
            this.image.sprite = SlotIcon.Get(iconName);
        }
    }
}
