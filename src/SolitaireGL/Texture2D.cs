namespace Solitaire {
	/// <summary>
	/// An OpenGL texture and its size in pixels.
	/// </summary>
	class Texture2D {
		private string name;
		private int id;
		private int width, height;

		public string Name {
			get { return name; }
		}
		public int Id {
			get { return id; }
		}
		public int Width {
			get { return width; }
		}
		public int Height {
			get { return height; }
		}

		public Texture2D(string name, int id, int width, int height) {
			this.name = name;
			this.id = id;
			this.width = width;
			this.height = height;
		}
	}
}
