using System.Drawing;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// King of hearts, rank 13, with heart symbols and the rK.gif rank mark that King_Diamonds also
    /// uses.
    /// </summary>
    public class King_Hearts : Heart
    {
        #region Load Methods
        private Image load_face()
        {
            // A missing resource makes this throw, and no card is built.
            return new Bitmap(this.GetType(), "King_hearts_center.gif");
        }

        private Image load_number()
        {
            return new Bitmap(this.GetType(), "rK.gif");
        }
        #endregion

        /// <summary>
        /// slip is rFace.X's share of rCard.Width applied to width and truncated: 25 of 100 at
        /// width 90 gives 22.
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
            // This is loaded per build because the flip below mutates it; a cached copy would
            // alternate its orientation between builds.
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
            FitImage(g, Heart.heart, Card.rSuite);
            // ruSuite gets a separately drawn upside-down heart; only the number is rotated in
            // code.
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
            face.Dispose();
            number.Dispose();

            // set the slip to make it easelyi viewable
            slip = (int)((double)Card.rFace.X / (double)Card.rCard.Width * width);
        }


        #region Constructors
        public King_Hearts()
        {
            this.rank = 13;
        }

        public King_Hearts(int width, int height)
            : base(width, height)
        {
            this.rank = 13;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// An unchanged size returns early, so repeated resizes to the same size cost nothing.
        /// </summary>
        public override void Resize(int width, int height)
        {
            // test for no change
            if (this.width == width && this.height == height)
                return;

            // Both are stored before drawing, since load_card uses them for the canvas size, the
            // scale and slip.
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
