/*
 * Property attribute that carries an asset path for texture names and defaults to Textures when
 * none is given.
 */
using UnityEngine;

namespace Brimedor
{
    public class TextureNameField : PropertyAttribute
    {
        public string AssetPath { get; set; }

        public TextureNameField(string assetPath)
        {
            AssetPath = assetPath;
        }

        public TextureNameField() : this("Textures")
        {}
    }
}
