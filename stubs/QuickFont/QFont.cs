// Stand-in for the QuickFont library, which no package registry here serves. It holds only what
// the OpenTK game calls: a font read from a file, rendered with System.Drawing into a texture per
// text and colour, and drawn as a quad in window pixels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace QuickFont
{
    public enum QFontAlignment
    {
        Left,
        Right,
        Centre
    }

    public class QFontRenderOptions
    {
        public Color Colour = Color.White;
    }

    public class QFont
    {
        private static bool viewportValid;
        private static int viewportWidth, viewportHeight;

        private readonly Font font;
        private QFontRenderOptions options = new QFontRenderOptions();
        private readonly Dictionary<string, int[]> textures = new Dictionary<string, int[]>();

        /// <summary>
        /// size is in pixels, so a line fits the 20 pixels that Game1 gives it. fontFile may be a
        /// Windows path; it is read with this system's separator. libgdiplus
        /// draws no glyphs of a font it holds only in a PrivateFontCollection, so the font is then
        /// asked for by the family name that the file gives, as installed on this system.
        /// </summary>
        public QFont(string fontFile, float size, FontStyle style)
        {
            PrivateFontCollection fonts = new PrivateFontCollection();
            fonts.AddFontFile(fontFile.Replace('\\', Path.DirectorySeparatorChar));
            font = new Font(fonts.Families[0].Name, size, style, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The window was resized: the next Begin takes the new viewport.
        /// </summary>
        public static void InvalidateViewport()
        {
            viewportValid = false;
        }

        /// <summary>
        /// Until End, text is placed in window pixels with the origin at the top left.
        /// </summary>
        public static void Begin()
        {
            if (!viewportValid)
            {
                int[] viewport = new int[4];
                GL.GetInteger(GetPName.Viewport, viewport);
                viewportWidth = viewport[2];
                viewportHeight = viewport[3];
                viewportValid = true;
            }
            GL.PushAttrib(AttribMask.AllAttribBits);
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();
            GL.Ortho(0, viewportWidth, viewportHeight, 0, -1, 1);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.LoadIdentity();
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
        }

        /// <summary>
        /// Leaves the matrices and the GL state as Begin found them.
        /// </summary>
        public static void End()
        {
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();
            GL.PopAttrib();
        }

        /// <summary>
        /// The options for the prints that follow.
        /// </summary>
        public void PushOptions(QFontRenderOptions options)
        {
            this.options = new QFontRenderOptions { Colour = options.Colour };
        }

        public void Print(string text, QFontAlignment alignment, Vector2 position)
        {
            int[] texture = GetTexture(text, options.Colour);
            float x = position.X;
            if (alignment == QFontAlignment.Centre)
                x -= texture[1] / 2f;
            else if (alignment == QFontAlignment.Right)
                x -= texture[1];
            GL.BindTexture(TextureTarget.Texture2D, texture[0]);
            GL.Color4(Color.White);
            GL.Begin(PrimitiveType.Quads);
            GL.TexCoord2(0, 0); GL.Vertex2(x, position.Y);
            GL.TexCoord2(1, 0); GL.Vertex2(x + texture[1], position.Y);
            GL.TexCoord2(1, 1); GL.Vertex2(x + texture[1], position.Y + texture[2]);
            GL.TexCoord2(0, 1); GL.Vertex2(x, position.Y + texture[2]);
            GL.End();
        }

        /// <summary>
        /// The texture id, width and height of the text in that colour, rendered once.
        /// </summary>
        private int[] GetTexture(string text, Color colour)
        {
            string key = colour.ToArgb() + "|" + text;
            int[] texture;
            if (textures.TryGetValue(key, out texture))
                return texture;

            Size size;
            using (Bitmap measure = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(measure))
                size = Size.Ceiling(g.MeasureString(text, font));
            using (Bitmap bmp = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height), System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                using (Brush brush = new SolidBrush(colour))
                {
                    g.Clear(Color.Transparent);
                    g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                    g.DrawString(text, font, brush, 0, 0);
                }
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                    ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                int id = GL.GenTexture();
                GL.BindTexture(TextureTarget.Texture2D, id);
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0,
                    OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
                bmp.UnlockBits(data);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
                texture = new int[] { id, bmp.Width, bmp.Height };
            }
            textures.Add(key, texture);
            return texture;
        }
    }
}
