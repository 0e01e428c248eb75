/*
 * Builds the nine of diamonds image in canvas at the current width and height. All drawing targets
 * a template sized to rCard, which is scaled in a single DrawImage call, keyed transparent on
 * magenta and passed to DrawBlackBorder. slip is then recomputed for the new width.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solitaire
{
    public class Nine_Diamonds : Diamond
    {
        private void load_card()
        {
            if (canvas != null) canvas.Dispose();
            // A width or height of zero or less makes this constructor throw ArgumentException.
            canvas = new Bitmap(width, height);

            Bitmap card = new Bitmap(
                Card.rCard.Width,
                Card.rCard.Height);

            Image number = new Bitmap(this.GetType(), "r9.gif");

            Graphics graph = Graphics.FromImage(card);
            graph.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.High;
            graph.Clear(Color.Magenta);

            DrawBlankCard(graph);
            // Five upright pips and four inverted pips give nine.
            FitImage(graph, diamond, Card.rPos11);
            FitImage(graph, diamond, Card.rPos31);
            FitImage(graph, diamond, Card.rPos12);
            FitImage(graph, diamond, Card.rPos32);
            FitImage(graph, diamond, Card.rPos24);
            FitImage(graph, diamond_upsidedown, Card.rPos14);
            FitImage(graph, diamond_upsidedown, Card.rPos34);
            FitImage(graph, diamond_upsidedown, Card.rPos15);
            FitImage(graph, diamond_upsidedown, Card.rPos35);
            FitImage(graph, number, Card.rNumber);
            FitImage(graph, diamond, Card.rSuite);
            FitImage(graph, diamond_upsidedown, Card.ruSuite);

            // Done in place after the upright index, since number is reused for the inverted
            // corner.
            number.RotateFlip(RotateFlipType.Rotate180FlipNone);
            FitImage(graph, number, Card.ruNumber);

            // Template magenta becomes transparent, so the canvas fill shows through there before
            // it is keyed out itself.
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

            // For rFace.X 15, rCard.Width 100 and width 70 the product is 10.5, which the cast
            // truncates to 10.
            slip = (int)(((double)Card.rFace.X
                / (double)Card.rCard.Width) * width);
        }

        public Nine_Diamonds()
        {
            rank = 9;
        }

        public Nine_Diamonds(int width, int height)
            : base(width, height)
        {
            rank = 9;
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
            // Lazy first build; a later Resize replaces canvas when needed.
            if (canvas == null)
            {
                load_card();
            }
        }
    }
}
