using System.Drawing;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// King of spades, rank 13, with centre artwork and spade symbols.
    /// </summary>
    public class King_Spades : Spade
    {
        #region Load Methods
        private Image load_face()
        {
            // This loads from this type's embedded resources; a missing name throws from
            // load_card.
            return new Bitmap(this.GetType(), "King_spades_center.gif");
        }

        private Image load_number()
        {
            return new Bitmap(this.GetType(), "bK.gif");
        }
        #endregion

        /// <summary>
        /// Layers go back to front: blank card, face, corners, then suit marks. The border goes on
        /// last, onto the canvas after scaling and keying.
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
            // One bitmap serves both corners: it is drawn upright first, then rotated 180 degrees
            // in place.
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
            // This is drawn before un_padded is keyed and scaled, so it lands in reference
            // coordinates.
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
        public King_Spades()
        {
            this.rank = 13;
        }

        public King_Spades(int width, int height)
            : base(width, height)
        {
            this.rank = 13;
        }
        #endregion

        #region Virtual Methods
        public override void Resize(int width, int height)
        {
            // test for no change
            if (this.width == width && this.height == height)
                return;

            // width and height must be positive, because load_card passes them to new Bitmap.
            this.width = width;
            this.height = height;

            // reconstruct the card
            load_card();
        }

        public override void CreateCard()
        {
            // A null canvas means the card was never built; once built, only Resize rebuilds it.
            if (canvas == null)
            {
                // make the card now
                load_card();
            }
        }
        #endregion

    }
}
