using System;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace Solitaire {
	/// <summary>
	/// Draws textured and filled quads in world coordinates with OpenGL's fixed pipeline.
	/// </summary>
	static class Spritebatch {
		/// <summary>
		/// The window's context is current here. Textures are drawn blended by their alpha.
		/// </summary>
		public static void Initialize(GameWindow window) {
			GL.Enable(EnableCap.Texture2D);
			GL.Enable(EnableCap.Blend);
			GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
		}

		public static void Clear(ClearBufferMask mask) {
			GL.Clear(mask);
		}

		/// <summary>
		/// From here on, world coordinates of the view map to the window. Depths from -layers to
		/// layers stay inside the projection.
		/// </summary>
		public static void Begin(int layers, View view) {
			GL.MatrixMode(MatrixMode.Projection);
			GL.LoadIdentity();
			GL.Ortho(-view.SizeScreen.Width / 2.0, view.SizeScreen.Width / 2.0,
				view.SizeScreen.Height / 2.0, -view.SizeScreen.Height / 2.0, -layers, layers);
			GL.MatrixMode(MatrixMode.Modelview);
			GL.LoadIdentity();
			GL.Scale(view.zoom, view.zoom, 1);
			GL.Rotate(view.rotation * 180 / Math.PI, 0, 0, 1);
			GL.Translate(-view.position.X, -view.position.Y, 0);
		}

		/// <summary>
		/// Fills what the view shows.
		/// </summary>
		public static void ClearColor(Color color, ref View view) {
			DrawRectangle(view.ViewPort, color);
		}

		public static void Draw(Texture2D texture, Vector2 position, Vector2 size) {
			Draw(texture, position, size, 0, Color.White, Vector2.Zero, 0);
		}
		public static void Draw(Texture2D texture, Vector2 position, Vector2 size, double rotation, Color color,
			Vector2 origin, float depth) {
			Draw(texture, position, size, rotation, color, origin, depth, new RectangleF(0, 0, texture.Width, texture.Height));
		}
		/// <summary>
		/// Draws the source rectangle of the texture, in texture pixels, at position with that size,
		/// turned by rotation around origin.
		/// </summary>
		public static void Draw(Texture2D texture, Vector2 position, Vector2 size, double rotation, Color color,
			Vector2 origin, float depth, RectangleF source) {
			Vector2[] corners = { Vector2.Zero, new Vector2(size.X, 0), size, new Vector2(0, size.Y) };
			Vector2[] coords = {
				new Vector2(source.Left / texture.Width, source.Top / texture.Height),
				new Vector2(source.Right / texture.Width, source.Top / texture.Height),
				new Vector2(source.Right / texture.Width, source.Bottom / texture.Height),
				new Vector2(source.Left / texture.Width, source.Bottom / texture.Height) };
			GL.BindTexture(TextureTarget.Texture2D, texture.Id);
			GL.Begin(PrimitiveType.Quads);
			GL.Color4(color);
			for(int i = 0; i < 4; i++) {
				Vector2 corner = Calc.RotateAround(corners[i] - origin, Vector2.Zero, (float)rotation) + position;
				GL.TexCoord2(coords[i]);
				GL.Vertex3(corner.X, corner.Y, -depth);
			}
			GL.End();
		}

		public static void DrawRectangle(RectangleF rectangle, Color color) {
			GL.Disable(EnableCap.Texture2D);
			GL.Begin(PrimitiveType.Quads);
			GL.Color4(color);
			GL.Vertex2(rectangle.Left, rectangle.Top);
			GL.Vertex2(rectangle.Right, rectangle.Top);
			GL.Vertex2(rectangle.Right, rectangle.Bottom);
			GL.Vertex2(rectangle.Left, rectangle.Bottom);
			GL.End();
			GL.Enable(EnableCap.Texture2D);
		}

		public static void End() {
			GL.Flush();
		}
	}
}
