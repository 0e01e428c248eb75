using System.Drawing;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// Two of hearts, rank 2, with pips in rPos21 and rPos27 plus corner marks and no centre
    /// artwork.
    /// </summary>
    public class Two_Hearts : Heart
    {
        /// <summary>
        /// The rank mark is loaded inline as a new bitmap each build, because RotateFlip later
        /// turns it in place. slip truncates: 20 of 100 at width 71 gives 14.
        /// </summary>
        private void load_card()
        {
            // create a canvas to draw onto
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            // create an image to draw onto
            Bitmap un_padded = new Bitmap(Card.rCard.Width, Card.rCard.Height);

            // load the face and number
            Image number = new Bitmap(this.GetType(), "r2.gif");

            // create some places to draw our borders and corners
            Graphics g = System.Drawing.Graphics.FromImage(un_padded);

            // set the interpolation mode to high for maximum picture quality
            g.InterpolationMode = InterpolationMode.High;

            // clear the card with transparency
            g.Clear(Color.Magenta);

            // draw the border and the blank card
            DrawBlankCard(g);

            // fitt the face onto the center rectangle of the card
            FitImage(g, Heart.heart, Card.rPos21);
            FitImage(g, Heart.heart_upsidedown, Card.rPos27);

            // fitt the number onto the bottom left of the card
            FitImage(g, number, Card.rNumber);

            // set the suites
            FitImage(g, Heart.heart, Card.rSuite);
            FitImage(g, Heart.heart_upsidedown, Card.ruSuite);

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
        public Two_Hearts()
        {
            this.rank = 2;
        }

        public Two_Hearts(int width, int height)
            : base(width, height)
        {
            this.rank = 2;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Equal sizes return without drawing, so a card that was never built still needs
        /// CreateCard.
        /// </summary>
        public override void Resize(int width, int height)
        {
            // test for no change
            if (this.width == width && this.height == height)
                return;

            // These are stored before load_card, which sizes canvas and slip from them. Zero or
            // negative values make new Bitmap throw.
            this.width = width;
            this.height = height;

            // reconstruct the card
            load_card();
        }

        public override void CreateCard()
        {
            // The card is built lazily, once; later size changes go through Resize.
            if (canvas == null)
            {
                // make the card now
                load_card();
            }
        }
        #endregion

    }
}
