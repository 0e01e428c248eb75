using System.Drawing;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// Ace of clubs, rank 1. A single club symbol in rPos24 takes the place of centre artwork.
    /// </summary>
    public class Ace_Clubs: Club 
    {
        #region Load Methods
        private Image load_face()
        {
            // no face
            return null;
        }

        private Image load_number()
        {
            // This is the embedded resource bA.gif, also used by Ace_Spades; a missing file
            // throws.
            return new Bitmap(this.GetType(), "bA.gif");
        }
        #endregion

        /// <summary>
        /// Both keying passes rely on magenta appearing only in the background, so artwork must
        /// avoid pure magenta. slip scales rFace.X to width: 20 of 100 at width 71 gives 14.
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
            // A fresh bitmap is loaded each build, since it is rotated in place after the first
            // corner is drawn.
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
            FitImage(g, Club.club, Card.rPos24);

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
            number.Dispose();

            // set the slip to make it easelyi viewable
            slip = (int)((double)Card.rFace.X / (double)Card.rCard.Width * width);
        }


        #region Constructors
        public Ace_Clubs()
        {
            this.rank = 1;
        }

        public Ace_Clubs(int width, int height)
            : base(width, height)
        {
            this.rank = 1;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Only a real size change triggers a rebuild.
        /// </summary>
        public override void Resize(int width, int height)
        {
            // test for no change
            if (this.width == width && this.height == height)
                return;

            // These are stored first, because load_card sizes canvas and slip from them.
            this.width = width;
            this.height = height;

            // reconstruct the card
            load_card();
        }

        public override void CreateCard()
        {
            // A null canvas means the card is not built yet; later calls do nothing.
            if (canvas == null)
            {
                // make the card now
                load_card();
            }
        }
        #endregion

    }
}
