using System.Drawing;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// Ace of diamonds, rank 1. Instead of centre artwork it draws one diamond in rPos24.
    /// </summary>
    public class Ace_Diamonds : Diamond
    {
        #region Load Methods
        private Image load_face()
        {
            // no face
            return null;
        }

        private Image load_number()
        {
            // This is an embedded resource beside this type and throws if missing.
            return new Bitmap(this.GetType(), "rA.gif");

        }
        #endregion

        /// <summary>
        /// Only the rank mark is loaded per build. The diamond symbols come from Diamond's shared
        /// images and are only drawn from, never flipped here.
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
            // This is flipped in place below after its upright draw, so it must not be a shared
            // image.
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
            FitImage(g, Diamond.diamond, Card.rPos24);

            // fitt the number onto the bottom left of the card
            FitImage(g, number, Card.rNumber);

            // set the suites
            FitImage(g, Diamond.diamond, Card.rSuite);
            // The pip in rPos24 and the corner suits use the same shared diamond image at
            // different rectangles.
            FitImage(g, Diamond.diamond_upsidedown, Card.ruSuite);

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
            number.Dispose();

            // set the slip to make it easelyi viewable
            slip = (int)((double)Card.rFace.X / (double)Card.rCard.Width * width);
        }


        #region Constructors
        public Ace_Diamonds()
        {
            this.rank = 1;
        }

        public Ace_Diamonds(int width, int height)
            : base(width, height)
        {
            this.rank = 1;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// The same size returns without redrawing.
        /// </summary>
        public override void Resize(int width, int height)
        {
            // test for no change
            if (this.width == width && this.height == height)
                return;

            // These are needed before load_card, which sizes the canvas and slip from them.
            // Non-positive values make new Bitmap throw.
            this.width = width;
            this.height = height;

            // reconstruct the card
            load_card();
        }

        public override void CreateCard()
        {
            // The card is built lazily, once.
            if (canvas == null)
            {
                // make the card now
                load_card();
            }
        }
        #endregion

    }
}
