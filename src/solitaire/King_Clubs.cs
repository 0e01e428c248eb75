using System.Drawing;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// King of clubs, rank 13, using the bK.gif rank mark that King_Spades also uses.
    /// </summary>
    public class King_Clubs : Club
    {
        #region Load Methods
        private Image load_face()
        {
            // The resource must be embedded in this type's assembly under its namespace, or
            // construction throws.
            return new Bitmap(this.GetType(), "King_clubs_center.gif");
        }

        private Image load_number()
        {
            return new Bitmap(this.GetType(), "bK.gif");
        }
        #endregion

        /// <summary>
        /// Magenta is keyed out twice: once on un_padded before scaling, and again on canvas
        /// wherever the scaled image lets the magenta clear show through.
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
            // This is flipped in place after its first draw, so the second corner gets the turned
            // copy.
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
            FitImage(g, Club.club, Card.rSuite);
            FitImage(g, Club.club_upsidedown, Card.ruSuite);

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
        public King_Clubs()
        {
            // rank 13 is set after the base constructor runs.
            this.rank = 13;
        }

        public King_Clubs(int width, int height)
            : base(width, height)
        {
            this.rank = 13;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Equal sizes skip redrawing entirely.
        /// </summary>
        public override void Resize(int width, int height)
        {
            // test for no change
            if (this.width == width && this.height == height)
                return;

            // These are stored before rebuilding, since load_card reads them for canvas size and
            // slip.
            this.width = width;
            this.height = height;

            // reconstruct the card
            load_card();
        }

        public override void CreateCard()
        {
            if (canvas == null)
            {
                // make the card now
                load_card();
            }
        }
        #endregion

    }
}
