using System.Drawing;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// Ace of spades, rank 1. Unlike the other aces, it loads centre artwork into rFace instead of
    /// drawing one pip.
    /// </summary>
    public class Ace_Spades : Spade
    {
        #region Load Methods
        private Image load_face()
        {
            // The embedded resource is resolved against this type; a missing file throws here.
            return new Bitmap(this.GetType(), "Ace_spades_center.gif");
        }

        private Image load_number()
        {
            return new Bitmap(this.GetType(), "bA.gif");
        }
        #endregion

        /// <summary>
        /// Layers are drawn on un_padded at reference size, then one scaled copy goes onto canvas.
        /// The border is drawn last, after keying, so the keying never touches it.
        /// </summary>
        private void load_card()
        {
            // create a canvas to draw onto
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            // create an image to draw onto
            Bitmap un_padded = new Bitmap(Card.rCard.Width, Card.rCard.Height);

            // load the face and number
            Image face = this.load_face();
            // This is rotated in place after its upright draw, so it is reloaded each build.
            Image number = this.load_number();

            // create some places to draw our borders and corners
            Graphics g = System.Drawing.Graphics.FromImage(un_padded);

            // set the interpolation mode to high for maximum picture quality
            g.InterpolationMode = InterpolationMode.High;

            // clear the card with transparency
            g.Clear(Color.Magenta);

            // draw the border and the blank card
            DrawBlankCard(g);

            // fitt the face onto the center rectangle of the card
            FitImage(g, face, Card.rFace);

            // fitt the number onto the bottom left of the card
            FitImage(g, number, Card.rNumber);

            // set the suites
            FitImage(g, Spade.spade, Card.rSuite);
            FitImage(g, Spade.spade_upsidedown, Card.ruSuite);

            // flip the number around
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);

            // fitt the number onto the top right of the card
            FitImage(g, number, Card.ruNumber);

            // make the space transparent for easy blitting
            un_padded.MakeTransparent(Color.Magenta);

            // get a new image of the entire original size
            g.Dispose();
            g = System.Drawing.Graphics.FromImage(canvas);

            // set the interpolation mode to high for maximum picture quality
            g.InterpolationMode = InterpolationMode.High;

            // set the background transparent to allow for blitting
            g.Clear(Color.Magenta);

            // blit the image to the proper spot
            g.DrawImage(un_padded, 0, 0, width, height);

            // make this canvas transparent for use
            canvas.MakeTransparent(System.Drawing.Color.Magenta);

            // draw the black border
            DrawBlackBorder(canvas);
            g.Dispose();
            un_padded.Dispose();
            face.Dispose();
            number.Dispose();

            // set the slip to make it easelyi viewable
            slip = (int)((double)Card.rFace.X / (double)Card.rCard.Width * width);
        }


        #region Constructors
        public Ace_Spades()
        {
            this.rank = 1;
        }

        public Ace_Spades(int width, int height)
            : base(width, height)
        {
            this.rank = 1;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Equal dimensions return immediately.
        /// </summary>
        public override void Resize(int width, int height)
        {
            // test for no change
            if (this.width == width && this.height == height)
                return;

            // These are set before the rebuild. Zero or negative values make new Bitmap throw.
            this.width = width;
            this.height = height;

            // reconstruct the card
            load_card();
        }

        public override void CreateCard()
        {
            // The card is built once; within this class, Resize is the only path that rebuilds it.
            if (canvas == null)
            {
                // make the card now
                load_card();
            }
        }
        #endregion
    }
}
