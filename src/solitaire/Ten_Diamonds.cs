/*
 * Renders the ten of diamonds into canvas at width by height. load_card composes on a template
 * sized to rCard, then scales it onto canvas, converts magenta to transparency, adds the border
 * and sets slip. Resize reruns that composition for new dimensions, and CreateCard runs it once
 * while canvas is null.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Ten_Diamonds : Diamond
    {
        private void load_card()
        {
            // Freed first, so a rebuild never leaves the previous canvas undisposed.
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            // Loaded on every rebuild and disposed at the end of this method.
            Image number = new Bitmap(this.GetType(), "r10.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Ten pips: five upright, five inverted.
            FitImage(graph, diamond, Card.rPos11);
            FitImage(graph, diamond, Card.rPos31);
            FitImage(graph, diamond, Card.rPos12);
            FitImage(graph, diamond, Card.rPos32);
            FitImage(graph, diamond, Card.rPos22);
            FitImage(graph, diamond_upsidedown, Card.rPos26);
            FitImage(graph, diamond_upsidedown, Card.rPos14);
            FitImage(graph, diamond_upsidedown, Card.rPos34);
            FitImage(graph, diamond_upsidedown, Card.rPos15);
            FitImage(graph, diamond_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, diamond, Card.rSuite);
            FitImage(graph, diamond_upsidedown, Card.ruSuite);

            // The flip mutates number, so it runs only after the upright corner is drawn.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            graph.Dispose();
            graph = Graphics.FromImage(canvas);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            // Canvas is also filled with magenta, so uncovered areas key out in the next
            // MakeTransparent.
            graph.Clear(Color.Magenta);
            graph.DrawImage(card, 0, 0, width, height);
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            graph.Dispose();
            card.Dispose();
            number.Dispose();

            // rFace.X 8, rCard.Width 64 and width 96 give 0.125 times 96, so slip is 12.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Ten_Diamonds()
        {
            rank = 10;
        }

        public Ten_Diamonds(int width, int height)
            : base(width, height)
        {
            rank = 10;
        }

        public override void Resize(int width, int height)
        {
            // Skips the redraw when neither dimension changed.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                load_card();
            }
        }

        public override void CreateCard()
        {
            // Builds only while canvas is null.
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
