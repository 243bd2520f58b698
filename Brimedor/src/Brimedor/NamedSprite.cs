/*
 * Holds a name, a Sprite and a Color as one serializable entry that Unity keeps in the inspector.
 * The private fields are what Unity serializes, and the public properties read and write those
 * fields directly.
 */
using System;
using UnityEngine;

namespace Brimedor
{
    [Serializable]
    public class NamedSprite
    {
        [SerializeField] private string name;
        [SerializeField] private Sprite sprite;
        [SerializeField] private Color color;

        /// <summary>
        /// With no color given, this constructor sets Color.clear, whose four components are all
        /// zero, so the color is fully transparent.
        /// </summary>
        public NamedSprite(string name, Sprite texture)
        {
            Name = name;
            Sprite = texture;
            Color = Color.clear;
        }

        public NamedSprite(string name, Sprite texture, Color color)
        {
            Name = name;
            Sprite = texture;
            Color = color;
        }

        /// <summary>
        /// Name of the Sprite.
        /// </summary>
        public string Name { get => name; set => name = value; }

        /// <summary>
        /// The Sprite.
        /// </summary>
        public Sprite Sprite { get => sprite; set => sprite = value; }

        /// <summary>
        /// Color of the Sprite.
        /// </summary>
        public Color Color { get => color; set => color = value; }
    }
}
