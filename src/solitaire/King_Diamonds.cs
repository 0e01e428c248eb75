using System.Drawing;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// King of diamonds, rank 13, drawn with centre artwork and diamond symbols.
    /// </summary>
    public class King_Diamonds : Diamond

    {
        #region Load Methods
        private Image load_face()
        {
            // The embedded resource is resolved against this type's namespace, so renaming the
            // file or the namespace breaks the load.
            return new Bitmap(this.GetType(), "King_diamonds_center.gif");
        }

        private Image load_number()
        {
            return new Bitmap(this.GetType(), "rK.gif");
         
        }
        #endregion

        /// <summary>
        /// Everything is drawn on un_padded at the reference size, so the Card rectangles stay in
        /// reference units. Only the final DrawImage scales to width by height.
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
            // This must be a new bitmap each time, because the 180-degree flip below alters it in
            // place.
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
            FitImage(g, Diamond.diamond, Card.rSuite);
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
            face.Dispose();
            number.Dispose();

            // set the slip to make it easelyi viewable
            slip = (int)((double)Card.rFace.X / (double)Card.rCard.Width * width);
        }


        #region Constructors
        public King_Diamonds()
        {
            this.rank = 13;
        }

        public King_Diamonds(int width, int height)
            : base(width, height)
        {
            this.rank = 13;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// It returns early only when both sizes match; a change in either one redraws the whole
        /// card.
        /// </summary>
        public override void Resize(int width, int height)
        {
            // test for no change
            if (this.width == width && this.height == height)
                return;

            // These are assigned before load_card reads them. A zero or negative size makes the
            // canvas Bitmap throw.
            this.width = width;
            this.height = height;

            // reconstruct the card
            load_card();
        }

        public override void CreateCard()
        {
            // The canvas is built on first request only, so a later size change must go through
            // Resize.
            if (canvas == null)
            {
                // make the card now
                load_card();
            }
        }
        #endregion

    }
}
