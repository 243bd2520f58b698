/*
 * Property attribute that carries an atlas asset path and defaults to the GUI atlas prefab.
 */
using UnityEngine;

public class SpriteNameField : PropertyAttribute 
{
    public string AtlasPath { get; set; }

    public SpriteNameField(string atlasPath)
    {
        AtlasPath = atlasPath;
    }

    public SpriteNameField() : this("Assets/Prefabs/Atlas/GUIAtlas.prefab")
    {}
}
