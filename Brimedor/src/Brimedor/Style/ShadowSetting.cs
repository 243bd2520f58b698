/*
 * Serialisable values for one shadow or outline effect: whether it should exist, its colour and
 * its offset.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace Brimedor.Style
{
    [Serializable]
    public class ShadowSetting
    {
        /// <summary>
        /// Keeps data that was saved under the old field name Required.
        /// </summary>
        [FormerlySerializedAs("Required")]
        [SerializeField] private bool enabled;
        [SerializeField] private Color color = new Color (0f, 0f, 0f, 0.5f);
        /// <summary>
        /// Offsets the effect one unit right and one unit down, since UI y grows upwards.
        /// </summary>
        [SerializeField] private Vector2 distance = new Vector2 (1f, -1f);

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public Vector2 Distance
        {
            get { return distance; }
            set { distance = value; }
        }
    }
}
