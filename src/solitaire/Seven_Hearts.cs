/*
 * Renders the seven of hearts into canvas at width by height. Drawing uses a temporary template of
 * rCard size so the layout rectangles apply unscaled. One scaled copy then lands on canvas with
 * magenta keyed out; CreateCard builds lazily and Resize rebuilds on size changes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Seven_Hearts : Heart
    {
        private void load_card()
        {
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            // A missing embedded resource makes this constructor throw ArgumentException.
            Image number = new Bitmap(this.GetType(), "r7.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            // Unpainted template pixels stay magenta and are made transparent later.
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Seven hearts: five upright, two inverted.
            FitImage(graph, heart, Card.rPos11);
            FitImage(graph, heart, Card.rPos23);
            FitImage(graph, heart, Card.rPos31);
            FitImage(graph, heart, Card.rPos13);
            FitImage(graph, heart, Card.rPos33);
            FitImage(graph, heart_upsidedown, Card.rPos15);
            FitImage(graph, heart_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, heart, Card.rSuite);
            FitImage(graph, heart_upsidedown, Card.ruSuite);

            // The rotated glyph overwrites number, so this follows the upright index draw.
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

            // Applied to canvas after the scaled copy, not to the template.
            DrawBlackBorder(canvas);
            graph.Dispose();
            card.Dispose();
            number.Dispose();

            // For example, rFace.X 10, rCard.Width 80 and width 64 give 8.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Seven_Hearts()
        {
            rank = 7;
        }

        public Seven_Hearts(int width, int height)
            : base(width, height)
        {
            rank = 7;
        }

        public override void Resize(int width, int height)
        {
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                load_card();
            }
        }

        public override void CreateCard()
        {
            // Builds lazily, just once.
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
