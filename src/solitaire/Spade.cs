/*
 * Base class for spade cards that keeps an upright and a rotated copy of the embedded spade image,
 * shared by every spade card. The static constructor builds both copies once, and the Load methods
 * rebuild an image only when its field is null.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// Summary description for Spade.
    /// </summary>
    public class Spade : Card
    {
        /// <summary>
        /// Read directly as Spade.spade by Jack_Spades and Queen_Spades when they draw their
        /// corners.
        /// </summary>
        protected static Image spade;
        protected static Image spade_upsidedown;

        //
        //  static constructor
        static Spade()
        {
            // load the spade suite
            spade = new Bitmap(typeof(Spade), "Spade.gif");

            // make a rolling image of spade for the upsidedown card
            if (spade != null)
            {
                // A rotated clone leaves spade itself upright for the lower-right corner.
                spade_upsidedown = (Image)spade.Clone();
                if (spade_upsidedown != null)
                    spade_upsidedown.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
        }
        public Spade()
            : base()
        {
        }
        public Spade(int width, int height)
            : base(width, height)
        {
        }
        protected Image LoadSpade()
        {
            if (spade == null)
                spade = new Bitmap(GetType(), "Spade.gif");
            return spade;
        }
        protected Image LoadSpade_upsidedown()
        {
            if (spade_upsidedown == null)
            {
                // Loaded from the embedded file rather than cloned, so it works even when spade is
                // null.
                spade_upsidedown = new Bitmap(GetType(), "Spade.gif");

                if (spade_upsidedown != null)
                    spade_upsidedown.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            return spade_upsidedown;
        }
    }
}
