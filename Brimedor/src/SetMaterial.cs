/*
 * Logs a deprecation error, applies a cached texture material plus optional offset and tiling to a
 * renderer, then removes itself. A zero offset or tiling vector means "leave unchanged". Writing
 * through renderer.material gives that renderer its own material instance rather than changing the
 * shared one. Material exposes the renderer's shared material.
 */
using JetBrains.Annotations;
using Brimedor;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Serialization;

public class SetMaterial: MonoBehaviour {
    [TextureNameField]
    [SerializeField]
    [FormerlySerializedAs("Texture")]
    private string texture;
    [SerializeField]
    [FormerlySerializedAs("Renderer")]
    private Renderer materialRenderer;
    [SerializeField]
    [FormerlySerializedAs("Offset")]
    private Vector2 offset = Vector2.zero;
    [SerializeField]
    [FormerlySerializedAs("Tiling")]
    private Vector2 tiling = Vector2.zero;

    [UsedImplicitly]
    private void Awake() {
        Log.Error("Deprecated", "SetMaterial script is deprecated, but is used in " + transform.name, this);
        materialRenderer.sharedMaterial = MaterialCache.GetMaterial("Textures/" + texture, this);
        if (offset != Vector2.zero) materialRenderer.material.mainTextureOffset = offset;
        if (tiling != Vector2.zero) materialRenderer.material.mainTextureScale = tiling;
        PoolService.Destroy(this);
    }

    public Material Material
    {
       get
       {
           return materialRenderer.sharedMaterial;
       }
    }
}
