/*
 * Draws the jack of hearts into the card's canvas bitmap. load_card composes the face, the rank
 * label and the shared Heart suit images on a buffer the size of the reference rectangle rCard. It
 * then scales that buffer to width by height and sets slip from where the face starts. CreateCard
 * builds the canvas on first use, and Resize rebuilds it only when the size changes.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// class Jack Hearts
    /// </summary>
    public class Jack_Hearts : Heart
    {
        private Image load_face()
        {
            return new Bitmap(GetType(), "Jack_hearts_center.gif");
        }
        private Image load_number()
        {
            return new Bitmap(GetType(), "rJ.gif");
        }
        private void load_card()
        {
            // allocate buffers
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);
            // Drawn first at reference size so rFace, rNumber, rSuite and the other rectangles
            // apply unscaled. The result is scaled once at the end.
            Bitmap card_image = new Bitmap(rCard.Width, rCard.Height);

            // load images
            Image jack = load_face();
            Image jack_number = load_number();

            // create card image
            Graphics g = Graphics.FromImage(card_image);
            g.InterpolationMode = InterpolationMode.High;
            // Magenta marks the area outside the rounded card and is made transparent after
            // drawing.
            g.Clear(Color.Magenta);
            DrawBlankCard(g);

            // draw card face
            FitImage(g, jack, rFace);

            // draw the jack number in all four spots
            FitImage(g, jack_number, rNumber);                          // lo right
            FitImage(g, Heart.heart, rSuite);                  // lo right
            FitImage(g, Heart.heart_upsidedown, ruSuite);      // up left
            // Rotated only after the lower-right draw, so one bitmap serves both corners: upright
            // first, then upside down in the upper left.
            jack_number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(g, jack_number, ruNumber);                       // up left

            // remove the edges
            card_image.MakeTransparent(Color.Magenta);

            // draw the card image on the card
            g.Dispose();
            g = Graphics.FromImage(canvas);
            g.InterpolationMode = InterpolationMode.High;
            g.Clear(Color.Magenta);
            // Scales the reference-size image to the requested size. The magenta cleared
            // underneath keeps the pixels it leaves uncovered transparent as well.
            g.DrawImage(card_image, 0, 0, width, height);
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            g.Dispose();
            card_image.Dispose();
            jack.Dispose();
            // Only images loaded in this method are disposed. Heart.heart and
            // Heart.heart_upsidedown are shared static images and must stay alive.
            jack_number.Dispose();

            // set the card specific attributes
            slip = (int)((double)rFace.X / (double)rCard.Width * width);
        }

        // constructor
        public Jack_Hearts()
            : base()
        {
            rank = 11;
        }
        public Jack_Hearts(int width, int height)
            : base(width, height)
        {
            rank = 11;
        }

        public override void Resize(int width, int height)
        {
            // Redraws only when the size changes. An equal size keeps the current canvas.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                load_card();
            }
        }

        public override void CreateCard()
        {
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
