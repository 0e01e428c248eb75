using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;
using OpenTK.Input;

namespace Solitaire {
	/// <summary>
	/// Keyboard and mouse for a frame. The window's events fill the live state; Update takes it at
	/// the start of a frame and UpdateAfter keeps it as the frame before.
	/// </summary>
	static class My {
		public static Random rand = new Random();

		internal static HashSet<Key> keysLive = new HashSet<Key>();
		internal static bool leftLive, rightLive;
		internal static Point mouseLive;

		static HashSet<Key> keys = new HashSet<Key>(), keysBefore = new HashSet<Key>();
		static bool left, right, leftBefore, rightBefore;
		static Point mouse;

		/// <summary>
		/// The mouse in window pixels, as taken by Update.
		/// </summary>
		public static Point MouseScreen {
			get { return mouse; }
		}

		public static void Initialize(GameWindow window) {
			window.KeyDown += (sender, e) => keysLive.Add(e.Key);
			window.KeyUp += (sender, e) => keysLive.Remove(e.Key);
			window.MouseDown += (sender, e) => SetButton(e.Button, true);
			window.MouseUp += (sender, e) => SetButton(e.Button, false);
			window.MouseMove += (sender, e) => mouseLive = new Point(e.X, e.Y);
		}

		static void SetButton(MouseButton button, bool down) {
			if(button == MouseButton.Left)
				leftLive = down;
			else if(button == MouseButton.Right)
				rightLive = down;
		}

		public static void Update() {
			keys = new HashSet<Key>(keysLive);
			left = leftLive;
			right = rightLive;
			mouse = mouseLive;
		}
		public static void UpdateAfter() {
			keysBefore = keys;
			leftBefore = left;
			rightBefore = right;
		}

		public static bool KeyDown(Key key) {
			return keys.Contains(key);
		}
		/// <summary>
		/// Down in this frame and not in the frame before.
		/// </summary>
		public static bool KeyPress(Key key) {
			return keys.Contains(key) && !keysBefore.Contains(key);
		}

		/// <summary>
		/// true means the left button, false the right one.
		/// </summary>
		public static bool MouseDown(bool leftButton) {
			return leftButton ? left : right;
		}
		public static bool MousePress(bool leftButton) {
			return leftButton ? left && !leftBefore : right && !rightBefore;
		}
		public static bool MouseRelease(bool leftButton) {
			return leftButton ? !left && leftBefore : !right && rightBefore;
		}
	}
}
