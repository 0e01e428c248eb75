using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using OpenTK.Graphics.OpenGL;

namespace Solitaire
{
    class ContentPipe
    {
        /// <summary>
        /// Loads a texture from a given file.
        /// </summary>
        /// <param name="filename">The filename of the image</param>
        /// <param name="pixelated">Wether the image should be pixelated.</param>
        /// <returns>A texture containing the loaded image.</returns>
        public static Texture2D LoadTexture(string filename, bool pixelated = true)
        {
            String path = "Content/" + filename;
            // An empty filename is rejected. Paths are relative to the working directory.
            if (path == "Content/")
                throw new ArgumentException(path);
            if (!File.Exists(path))//check to see if the file exists
                throw new ArgumentException(path);

            // The texture stays bound, so the TexParameter calls below apply to it.
            int textureID = GL.GenTexture();//generate an int that is linked to this texture
            GL.BindTexture(TextureTarget.Texture2D, textureID);//bind that texture for manipulation

            Bitmap bmp = new Bitmap(path);
            // Format32bppArgb is stored in memory as B,G,R,A bytes on little-endian machines,
            // which matches Bgra in TexImage2D.
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Scan0 is valid only until UnlockBits, so the upload has to come first.
            GL.TexImage2D(
                TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba,
                data.Width, data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                PixelType.UnsignedByte, data.Scan0);

            Texture2D tex = new Texture2D(filename, textureID, bmp.Width, bmp.Height);

            bmp.UnlockBits(data);//unlock the image
            // OpenGL's default min filter uses mipmaps, and none are generated here, so this call
            // is needed for the texture to sample. pixelated selects Nearest.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter,
                pixelated ? (int)TextureMinFilter.Nearest : (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter,
                pixelated ? (int)TextureMagFilter.Nearest : (int)TextureMagFilter.Linear);

            return tex;
        }
    }
}
