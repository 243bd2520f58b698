/*
 * Pushes outline width, colour and sprite bounds into the material of a TintMapImage on the same
 * object, every frame and in edit mode too; disabling sends width zero.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class MegaOutline : MonoBehaviour {
    public Color color;
    public int width;

    private TintMapImage tintMap;
    
    void OnEnable()
    {
        UpdateOutline(width);
    }

    void OnDisable()
    {
        UpdateOutline(0);
    }

    void LateUpdate()
    {
        UpdateOutline(width);
    }

    private void UpdateOutline( int w )
    {
        if(tintMap == null)
            tintMap = GetComponent<TintMapImage>();

        // The atlas rectangle is turned into 0–1 texture coordinates, e.g. a rect starting at
        // x=256 in a 1024-wide texture gives 0.25.
        Rect rect = tintMap.sprite.textureRect;
        tintMap.material.SetVector("_Rect", new Vector4( 
            rect.min.x / tintMap.sprite.texture.width, 
            rect.min.y / tintMap.sprite.texture.height, 
            rect.max.x / tintMap.sprite.texture.width, 
            rect.max.y / tintMap.sprite.texture.height));
        tintMap.material.SetFloat("_Outline", w);
        tintMap.material.SetColor("_OutlineColor", this.color);
    }
}
