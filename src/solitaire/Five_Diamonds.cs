/*
 * Draws the five of diamonds into the canvas bitmap for the current width and height. A template
 * the size of rCard receives the blank card, pips and both corner indices. It is then scaled onto
 * canvas, magenta becomes transparent, a border is added and slip is recomputed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Five_Diamonds : Diamond
    {
        private void load_card()
        {
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            // Each rebuild loads the rank glyph anew and disposes it at the end.
            Image number = new Bitmap(this.GetType(), "r5.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Three upright pips and two inverted pips, five in all.
            FitImage(graph, diamond, Card.rPos11);
            FitImage(graph, diamond, Card.rPos31);
            FitImage(graph, diamond, Card.rPos24);
            FitImage(graph, diamond_upsidedown, Card.rPos15);
            FitImage(graph, diamond_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, diamond, Card.rSuite);
            FitImage(graph, diamond_upsidedown, Card.ruSuite);

            // Rotating in place here works only because the upright index was already drawn at
            // rNumber.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            graph.Dispose();
            graph = Graphics.FromImage(canvas);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            // Clearing canvas to magenta as well lets MakeTransparent key out whatever the scaled
            // card leaves uncovered.
            graph.Clear(Color.Magenta);
            graph.DrawImage(card, 0, 0, width, height);
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            graph.Dispose();
            card.Dispose();
            number.Dispose();

            // Example: rFace.X 12 with rCard.Width 96 at width 72 yields 9.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Five_Diamonds()
        {
            rank = 5;
        }

        public Five_Diamonds(int width, int height)
            : base(width, height)
        {
            rank = 5;
        }

        public override void Resize(int width, int height)
        {
            // Rebuild only on a real size change.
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
