/*
 * Draws the three of diamonds into canvas at the current width and height. load_card fits three
 * pips and the corner indices onto an rCard-sized template, scales it onto canvas with magenta
 * keyed out and updates slip. CreateCard builds it once, and Resize rebuilds it on a size change.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Three_Diamonds : Diamond
    {
        private void load_card()
        {
            // Released before the replacement is created.
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            Image number = new Bitmap(this.GetType(), "r3.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Two upright pips and one inverted pip give three.
            FitImage(graph, diamond, Card.rPos21);
            FitImage(graph, diamond, Card.rPos24);
            FitImage(graph, diamond_upsidedown, Card.rPos27);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, diamond, Card.rSuite);
            FitImage(graph, diamond_upsidedown, Card.ruSuite);

            // The in-place flip must follow the upright draw, or both corners show the glyph
            // rotated.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            graph.Dispose();
            graph = Graphics.FromImage(canvas);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);
            // Scales from rCard size to width by height.
            graph.DrawImage(card, 0, 0, width, height);
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            // Temporaries are disposed; canvas is kept as the card's image.
            graph.Dispose();
            card.Dispose();
            number.Dispose();

            // rFace.X 4, rCard.Width 32 and width 40 give 5.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Three_Diamonds()
        {
            rank = 3;
        }

        public Three_Diamonds(int width, int height)
            : base(width, height)
        {
            rank = 3;
        }

        public override void Resize(int width, int height)
        {
            // A change in either dimension forces a rebuild.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                load_card();
            }
        }

        public override void CreateCard()
        {
            // Skipped once canvas exists.
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
