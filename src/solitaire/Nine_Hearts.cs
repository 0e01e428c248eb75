/*
 * Renders the nine of hearts into canvas. Pips and the rank glyph are fitted onto a full-size
 * template, and the template is rescaled onto canvas with magenta turned transparent. slip is then
 * derived from rFace at the new width; CreateCard and Resize are the two entry points that trigger
 * this.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Nine_Hearts : Heart
    {
        private void load_card()
        {
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            // Every rebuild reads the glyph from the embedded resource again.
            Image number = new Bitmap(this.GetType(), "r9.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Nine pips: five upright, then four inverted.
            FitImage(graph, heart, Card.rPos11);
            FitImage(graph, heart, Card.rPos31);
            FitImage(graph, heart, Card.rPos12);
            FitImage(graph, heart, Card.rPos32);
            FitImage(graph, heart, Card.rPos24);
            FitImage(graph, heart_upsidedown, Card.rPos14);
            FitImage(graph, heart_upsidedown, Card.rPos34);
            FitImage(graph, heart_upsidedown, Card.rPos15);
            FitImage(graph, heart_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, heart, Card.rSuite);
            FitImage(graph, heart_upsidedown, Card.ruSuite);

            // Must stay after the rNumber draw because RotateFlip rewrites number in place.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            graph.Dispose();
            graph = Graphics.FromImage(canvas);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);
            // One scaled draw maps the rCard-sized template onto width by height.
            graph.DrawImage(card, 0, 0, width, height);
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            // Temporaries are freed here; only canvas outlives this method.
            graph.Dispose();
            card.Dispose();
            number.Dispose();

            // Truncation example: rFace.X 9, rCard.Width 60 and width 50 give 7.5, stored as 7.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Nine_Hearts()
        {
            rank = 9;
        }

        public Nine_Hearts(int width, int height)
            : base(width, height)
        {
            rank = 9;
        }

        public override void Resize(int width, int height)
        {
            // Unchanged sizes keep the existing canvas and skip the redraw.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                load_card();
            }
        }

        public override void CreateCard()
        {
            // No-op once canvas exists.
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
