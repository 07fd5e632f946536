// Stand-in for the Unity engine (not the engine): the plain types, input, textures and UI parts
// that the game's scripts use. Textures hold no art; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color black { get { return new Color(0, 0, 0); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Cos(float f) { return (float)System.Math.Cos(f); }
		public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Screen
	{
		/// <summary>
		/// This does nothing in this stub, unlike Unity, where it changes the window's resolution
		/// and full-screen mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public class Texture2D
	{
		public int width, height;
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		/// <summary>
		/// Apply does nothing here; in Unity it uploads the pixels set by SetPixel to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Sprite
	{
		public Texture2D texture;
		/// <summary>
		/// The rect and pivot are ignored here, unlike Unity, which uses them for the sprite's area
		/// and origin.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	public enum KeyCode { Escape, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, F5 }

	// Set by the host part: the mouse in screen pixels (origin bottom-left, 1280 x 720),
	// whether button 0 is held, and the keys released this frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static HashSet<KeyCode> keysReleased = new HashSet<KeyCode>();
		static bool wasHeld, down, up;

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyUp(KeyCode key) { return keysReleased.Contains(key); }

		internal static void beginFrame() { down = mouseHeld && !wasHeld; up = !mouseHeld && wasHeld; wasHeld = mouseHeld; }
		internal static void endFrame() { keysReleased.Clear(); }
		internal static void Reset() { mouseHeld = wasHeld = down = up = false; keysReleased.Clear(); }
	}
}

namespace UnityEngine.UI
{
	public class Image : Component { public Sprite overrideSprite; }
	public class Text : Component { public string text = string.Empty; }
}

namespace UnityEngine.SceneManagement
{
	// Named by BtnManager's usings; nothing in it is called.
	public static class SceneManager { }
}
