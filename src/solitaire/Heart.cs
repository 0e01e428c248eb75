/*
 * Base class for heart cards that keeps an upright and a rotated heart image, shared by every
 * heart card. The static constructor builds both from the embedded file once, and the Load methods
 * fill a null field on demand.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// Summary description for Heart.
    /// </summary>
    public class Heart : Card
    {
        /// <summary>
        /// Read directly as Heart.heart and Heart.heart_upsidedown by Jack_Hearts when it draws its
        /// corners.
        /// </summary>
        protected static Image heart;
        protected static Image heart_upsidedown;

        //
        //  static constructor
        static Heart()
        {
            // load the Heart suite
            heart = new Bitmap(typeof(Heart), "Heart.gif");

            // make a rolling image of Heart for the upsidedown card
            if (heart != null)
            {
                // The clone is rotated so that heart itself stays upright for the lower-right
                // corner.
                heart_upsidedown = (Image)heart.Clone();
                if (heart_upsidedown != null)
                    heart_upsidedown.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
        }
        public Heart()
            : base()
        {
        }
        public Heart(int width, int height)
            : base(width, height)
        {
        }
        protected Image LoadHeart()
        {
            if (heart == null)
                // load the Heart suite
                heart = new Metafile("c:\\test\\solitaire\\images\\heart.emf");

            return heart;
        }
        protected Image LoadHeart_upsidedown()
        {
            if (heart_upsidedown == null)
            {
                // Loaded fresh from the embedded file and rotated, so it does not depend on heart
                // being present.
                heart_upsidedown = new Bitmap(GetType(), "Heart.gif");

                if (heart_upsidedown != null)
                    heart_upsidedown.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            return heart_upsidedown;
        }
    }
}
