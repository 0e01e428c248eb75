/*
 * Renders the eight of diamonds into the canvas bitmap at the current width and height. load_card
 * paints a full-size template, scales it onto canvas with magenta keyed out and sets slip.
 * CreateCard builds it once on first use, and Resize rebuilds it only when the size changes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Eight_Diamonds : Diamond
    {
        private void load_card()
        {
            // Disposing first keeps repeated rebuilds from piling up bitmaps; any outside
            // reference to the old canvas is left pointing at a disposed image.
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            Image number = new Bitmap(this.GetType(), "r8.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Five upright and three inverted pips make up the eight.
            FitImage(graph, diamond, Card.rPos11);
            FitImage(graph, diamond, Card.rPos23);
            FitImage(graph, diamond, Card.rPos31);
            FitImage(graph, diamond, Card.rPos13);
            FitImage(graph, diamond, Card.rPos33);
            FitImage(graph, diamond_upsidedown, Card.rPos15);
            FitImage(graph, diamond_upsidedown, Card.rPos25);
            FitImage(graph, diamond_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, diamond, Card.rSuite);
            FitImage(graph, diamond_upsidedown, Card.ruSuite);

            // RotateFlip changes the image in place, so the upright draw at rNumber must come
            // first or both corners get the rotated glyph.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            graph.Dispose();
            graph = Graphics.FromImage(canvas);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);
            graph.DrawImage(card, 0, 0, width, height);
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            graph.Dispose();
            card.Dispose();
            number.Dispose();

            // For example, rFace.X 10, rCard.Width 100 and width 80 give slip 8; the int cast
            // truncates any fraction.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Eight_Diamonds()
        {
            rank = 8;
        }

        public Eight_Diamonds(int width, int height)
            : base(width, height)
        {
            rank = 8;
        }

        public override void Resize(int width, int height)
        {
            // Same size means no redraw.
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
