/*
 * Builds the six of diamonds image in canvas. The pips and indices are fitted onto an rCard-sized
 * template, which is scaled onto canvas, keyed transparent on magenta and bordered, after which
 * slip is recomputed. CreateCard builds on first use, and Resize rebuilds only when width or
 * height changes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Six_Diamonds : Diamond
    {
        private void load_card()
        {
            // The old bitmap is released before the new one is allocated.
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            Image number = new Bitmap(this.GetType(), "r6.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Four upright and two inverted pips give six.
            FitImage(graph, diamond, Card.rPos11);
            FitImage(graph, diamond, Card.rPos31);
            FitImage(graph, diamond, Card.rPos13);
            FitImage(graph, diamond, Card.rPos33);
            FitImage(graph, diamond_upsidedown, Card.rPos15);
            FitImage(graph, diamond_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, diamond, Card.rSuite);
            FitImage(graph, diamond_upsidedown, Card.ruSuite);

            // Since the flip rewrites number, it sits after the upright draw and before the
            // inverted one.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            // The template's Graphics closes before canvas gets its own.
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

            // For example, rFace.X 16, rCard.Width 64 and width 48 give 0.25 times 48, so slip is
            // 12.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Six_Diamonds()
        {
            rank = 6;
        }

        public Six_Diamonds(int width, int height)
            : base(width, height)
        {
            rank = 6;
        }

        public override void Resize(int width, int height)
        {
            // A new size triggers a full rebuild.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                load_card();
            }
        }

        public override void CreateCard()
        {
            // First call only.
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
