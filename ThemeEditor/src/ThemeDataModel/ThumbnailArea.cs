using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ThemeDataModel
{
    /// <summary>
    /// A rectangular thumbnail with properties that enable image layering.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ThumbnailArea : Area, INotifyPropertyChanged
    {
        /// <summary>
        /// Constant name for the background image
        /// </summary>
        public const String BackgroundImageName = "thumbnail_background";

        /// <summary>
        /// Constant name for the overlay image
        /// </summary>
        public const String OverlayImageName = "thumbnail_overlay";

        /// <summary>
        /// Constant name for the bullet image
        /// </summary>
        public const String BulletImageName = "bullet";
        
        /// <summary>
        /// The current theme: important because thumbnails
        /// store the three layers.
        /// </summary>
        [XmlIgnore]
        internal Theme theme;

        /// <summary>
        /// These layers live in the theme under fixed names, not in the thumbnail, so thumbnails of
        /// one theme share the same layers. theme is not serialized and must be assigned before any
        /// layer is read or set; a null theme throws.
        /// </summary>
        [XmlIgnore]
        public Image BackgroundImage
        {
            get { return theme.GetNamedImage(BackgroundImageName); }

            set
            {
                // The old value is read from the theme before it is replaced. Setting the same
                // instance again raises no ValueChanged.
                NotifyValueChanged("BackgroundImage", BackgroundImage, value);
                theme.SetNamedImage(BackgroundImageName, value);
                NotifyPropertyChanged("BackgroundImage");
            }
        }

        [XmlIgnore]
        public Image OverlayImage
        {
            get { return theme.GetNamedImage(OverlayImageName); }

            set
            {
                NotifyValueChanged("OverlayImage", OverlayImage, value);
                theme.SetNamedImage(OverlayImageName, value);
                NotifyPropertyChanged("OverlayImage");
            }
        }

        [XmlIgnore]
        public Image BulletImage
        {
            get { return theme.GetNamedImage(BulletImageName); }

            set
            {
                NotifyValueChanged("BulletImage", BulletImage, value);
                theme.SetNamedImage(BulletImageName, value);
                NotifyPropertyChanged("BulletImage");
            }
        }
    }
}
