/*
 * Creates the seven of diamonds bitmap held in canvas. load_card composes the blank card, seven
 * pips and mirrored corner indices at the rCard reference size, scales the result to width by
 * height and sets slip. Resize reruns it only for a new size, and CreateCard runs it once while
 * canvas is null.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Seven_Diamonds : Diamond
    {
        private void load_card()
        {
            // Disposal comes first, so a rebuild does not keep two canvases alive.
            if (canvas != null) canvas.Dispose();
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            Image number = new Bitmap(this.GetType(), "r7.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Five upright pips with two inverted ones make seven.
            FitImage(graph, diamond, Card.rPos11);
            FitImage(graph, diamond, Card.rPos23);
            FitImage(graph, diamond, Card.rPos31);
            FitImage(graph, diamond, Card.rPos13);
            FitImage(graph, diamond, Card.rPos33);
            FitImage(graph, diamond_upsidedown, Card.rPos15);
            FitImage(graph, diamond_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, diamond, Card.rSuite);
            FitImage(graph, diamond_upsidedown, Card.ruSuite);

            // Turning number in place only after the upright draw keeps the top corner upright.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            card.MakeTransparent(Color.Magenta);

            graph.Dispose();
            graph = Graphics.FromImage(canvas);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);
            // Width and height here stretch the template to the target size.
            graph.DrawImage(card, 0, 0, width, height);
            canvas.MakeTransparent(Color.Magenta);

            DrawBlackBorder(canvas);
            graph.Dispose();
            card.Dispose();
            number.Dispose();

            // rFace.X 20 of rCard.Width 100 at width 55 gives 11.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Seven_Diamonds()
        {
            rank = 7;
        }

        public Seven_Diamonds(int width, int height)
            : base(width, height)
        {
            rank = 7;
        }

        public override void Resize(int width, int height)
        {
            // A change in either dimension triggers a full rebuild.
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
