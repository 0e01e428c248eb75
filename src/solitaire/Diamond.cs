/*
 * Base class for diamond cards that keeps an upright and a rotated copy of the embedded diamond
 * image, shared by every diamond card. The static constructor builds both copies once, and the
 * Load methods rebuild an image only when its field is null.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// Summary description for Diamond.
    /// </summary>
    public class Diamond : Card
    {
        /// <summary>
        /// Static, so every diamond card and subclass shares one decoded pair of images. The face
        /// cards pass them straight to FitImage.
        /// </summary>
        protected static Image diamond;
        protected static Image diamond_upsidedown;

        //
        //  static constructor
        static Diamond()
        {
            // load the diamond suite
            diamond = new Bitmap(typeof(Diamond), "Diamond.gif");

            // make a rolling image of diamond for the upsidedown card
            if (diamond != null)
            {
                // Rotating a clone keeps the upright image unchanged for the lower-right corner.
                diamond_upsidedown = (Image)diamond.Clone();
                if (diamond_upsidedown != null)
                    diamond_upsidedown.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
        }
        public Diamond()
            : base()
        {
        }
        public Diamond(int width, int height)
            : base(width, height)
        {
        }
        protected Image LoadDiamond()
        {
            if (diamond == null)
                diamond = new Bitmap(GetType(), "Diamond.gif");
            return diamond;
        }
        protected Image LoadDiamond_upsidedown()
        {
            if (diamond_upsidedown == null)
            {
                // Built from the embedded file, not from diamond, so it does not depend on the
                // upright field being loaded.
                diamond_upsidedown = new Bitmap(GetType(), "Diamond.gif");

                if (diamond_upsidedown != null)
                    diamond_upsidedown.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            return diamond_upsidedown;
        }
    }
}
