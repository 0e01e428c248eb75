using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// class Jack_Diamonds
    /// </summary>
    public class Jack_Diamonds : Diamond
    {
        private Image load_face()
        {
            return new Bitmap(GetType(), "Jack_diamonds_center.gif");
        }
        private Image load_number()
        {
            return new Bitmap(GetType(), "rJ.gif");
        }
        /// <summary>
        /// Draws the card at the reference size rCard, then scales it once into a width x height
        /// canvas. Every call rebuilds everything. slip ends up as the face's left offset scaled to
        /// the current width. Example: rFace.X = 30 in a 300-wide rCard at width 165 gives 16.
        /// </summary>
        private void load_card()
        {
            // allocate buffers
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);
            // Composing at rCard size lets rFace, rNumber, rSuite and the other layout rectangles
            // be used without scaling.
            Bitmap card_image = new Bitmap(rCard.Width, rCard.Height);

            // load images
            Image jack = load_face();
            Image jack_number = load_number();

            // create card image
            Graphics g = Graphics.FromImage(card_image);
            g.InterpolationMode = InterpolationMode.High;
            // Magenta is the transparency key. Whatever DrawBlankCard leaves uncovered is keyed
            // out below.
            g.Clear(Color.Magenta);
            DrawBlankCard(g);

            // draw card face
            FitImage(g, jack, rFace);

            // draw the jack number in all four spots
            FitImage(g, jack_number, rNumber);                          // lo right
            // Pips come from the shared static images. The upside-down pip is its own image, so
            // nothing shared gets rotated here.
            FitImage(g, diamond, rSuite);                  // lo right
            FitImage(g, diamond_upsidedown, ruSuite);      // up left
            // Rotates jack_number in place, so this must come after the lower-right number is
            // drawn. load_number returns a new bitmap on each call, so no other card is affected.
            jack_number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(g, jack_number, ruNumber);                       // up left

            // remove the edges
            card_image.MakeTransparent(Color.Magenta);

            // draw the card image on the card
            g.Dispose();
            g = Graphics.FromImage(canvas);
            g.InterpolationMode = InterpolationMode.High;
            // The scaled image goes onto magenta again, so the transparent areas can be keyed out
            // a second time after scaling.
            g.Clear(Color.Magenta);
            g.DrawImage(card_image, 0, 0, width, height);
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            g.Dispose();
            card_image.Dispose();
            jack.Dispose();
            jack_number.Dispose();

            // set the card specific attributes
            slip = (int)((double)rFace.X / (double)rCard.Width * width);
        }

        // constructor
        public Jack_Diamonds()
            : base()
        {
            // Rank 11 is set after the base constructor runs.
            rank = 11;
        }
        public Jack_Diamonds(int width, int height)
            : base(width, height)
        {
            rank = 11;
        }


        //====================================================================================
        // Method Name: Resize
        //
        // Synopsis   : This method has two responsibilities.  First it must check to 
        //              determine if the requested size is different than the current size.
        //              If it isn't then this method should take no further action and return.
        //              Second, if the size is different then it should resize the images
        //              being utilized by the card and redraw the card.
        // 
        // Arguments  : width, height - the requested card size
        //
        // Returns    : None
        //
        //====================================================================================
        public override void Resize(int width, int height)
        {
            // Redraws only on a real size change, because load_card rebuilds every bitmap.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                load_card();
            }
        }

        //====================================================================================
        // Method Name: CreateCard
        //
        // Synopsis   : This method primarily is responsible for dynamically creating the card
        //              on first use.   Once called, this method should check the card for null
        //              or empty.  If it is then this method should create the card.
        // 
        // Arguments  : None
        //
        // Returns    : None
        //
        //====================================================================================
        public override void CreateCard()
        {
            // Builds the images on first use. Later calls keep the existing canvas until Resize
            // changes the size.
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
