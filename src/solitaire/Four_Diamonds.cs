/*
 * Produces the four of diamonds as the canvas bitmap. load_card draws at the reference rCard size,
 * then scales to width by height. CreateCard calls it once while canvas is still null, and Resize
 * calls it again whenever width or height differs from the stored values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Four_Diamonds : Diamond
    {
        private void load_card()
        {
            // The old canvas is released before a new one is allocated at the current size.
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            Image number = new Bitmap(this.GetType(), "r4.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Two upright and two inverted pips form the four.
            FitImage(graph, diamond, Card.rPos11);
            FitImage(graph, diamond, Card.rPos31);
            FitImage(graph, diamond_upsidedown, Card.rPos15);
            FitImage(graph, diamond_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, diamond, Card.rSuite);
            FitImage(graph, diamond_upsidedown, Card.ruSuite);

            // The flip mutates number, so it follows the upright draw; swapping these lines would
            // put the rotated glyph in both corners.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            // The template's Graphics is released before a new one is opened on canvas.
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

            // With rFace.X 8, rCard.Width 80 and width 60, slip is 6.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Four_Diamonds()
        {
            rank = 4;
        }

        public Four_Diamonds(int width, int height)
            : base(width, height)
        {
            rank = 4;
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
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
