/*
 * ImageSetting holds the image appearance values, and ImageStyleSetting extends the shadow and
 * outline asset with one of them and applies it to a UI Image.
 */
using JetBrains.Annotations;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Style
{
    [Serializable]
    public class ImageSetting
    {
        [SerializeField] private Sprite sprite;
        /// <summary>
        /// Opaque white leaves the sprite's own colours untinted.
        /// </summary>
        [SerializeField] private Color color = new Color( 1f, 1f, 1f, 1f );
        [SerializeField] private Image.Type imageType;
        [SerializeField] private bool preserveAspect;

        public Sprite Sprite
        {
            get { return sprite; }
            set { sprite = value; }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public Image.Type ImageType
        {
            get { return imageType; }
            set { imageType = value; }
        }

        public bool PreserveAspect
        {
            get { return preserveAspect; }
            set { preserveAspect = value; }
        }
    }

    public class ImageStyleSetting : GraphicStyleSetting
    {
        [SerializeField] private ImageSetting imageSetting;

        public ImageSetting ImageSetting
        {
            get { return imageSetting; }
            set { imageSetting = value; }
        }

        /// <summary>
        /// Throws for a null image, and ImageSetting must itself be non-null. A null Sprite in the
        /// setting keeps whatever sprite the image already has, while colour, image type and aspect
        /// preservation are always overwritten.
        /// </summary>
        public void StyleImage( [NotNull] Image image )
        {
            if ( image == null )
            {
                throw new ArgumentNullException( "image" );
            }

            if ( ImageSetting.Sprite != null )
            {
                image.sprite = ImageSetting.Sprite;
            }

            image.color = ImageSetting.Color;
            image.type = ImageSetting.ImageType;
            image.preserveAspect = ImageSetting.PreserveAspect;
        }
    }
}
