/*
 * Builds a closed outline with four rounded corners and either strokes or fills it on a given
 * Graphics. GetPath makes the outline, and both public methods dispose of it after a single use.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace solitaire
{
    /// <summary>
    /// Draws and fills a rectangle whose four corners are rounded by radius.
    /// </summary>
    public class RoundedRectangle
    {
        private GraphicsPath GetPath(int x, int y, int width, int height, int radius)
        {
            // A radius larger than half a side would make the arcs overlap.
            int d = System.Math.Min(radius * 2, System.Math.Min(width, height));
            GraphicsPath path = new GraphicsPath();
            // A diameter below 1 (a radius of 0 or less, or an empty side) falls back to a plain
            // rectangle. For example, radius 10 with width 30 and height 15 gives d = min(20, 15)
            // = 15.
            if (d < 1)
            {
                path.AddRectangle(new Rectangle(x, y, width, height));
                return path;
            }
            // The arcs run clockwise from the top-left corner, each sweeping 90 degrees; the path
            // joins them with straight edges, and CloseFigure adds the last left edge.
            path.AddArc(x, y, d, d, 180, 90);
            path.AddArc(x + width - d, y, d, d, 270, 90);
            path.AddArc(x + width - d, y + height - d, d, d, 0, 90);
            path.AddArc(x, y + height - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
        public void DrawRoundRectangle(Graphics g, Pen p, int x, int y, int width, int height, int radius)
        {
            using (GraphicsPath path = GetPath(x, y, width, height, radius))
                g.DrawPath(p, path);
        }
        public void FillRoundRectangle(Graphics g, Brush b, int x, int y, int width, int height, int radius)
        {
            using (GraphicsPath path = GetPath(x, y, width, height, radius))
                g.FillPath(b, path);
        }
    }
}
