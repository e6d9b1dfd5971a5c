// A stand-in for the Unity engine: the immediate GUI, kept as the frame's screen list, and the GUI
// textures and texts; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>What OnGUI drew in the last frame.</summary>
		public static List<string> list = new List<string>();
		public static GUISkin skin;
		public static int depth;
		public static Color contentColor;

		public static void DrawTexture(Rect position, Texture image)
		{
			list.Add("DrawTexture " + position + " " + (image == null ? "none" : image.name));
		}

		public static void Label(Rect position, string text)
		{
			list.Add("Label " + position + " \"" + text + "\"");
		}

		public static bool Button(Rect position, string text, GUIStyle style = null)
		{
			list.Add("Button " + position + (style == null ? "" : " " + style.name));
			// True on the frame that the mouse is released inside the button.
			return Input.mouseUp && position.Contains(Input.mouse);
		}
	}

	public class GUISkin : Object
	{
		private GUIStyle[] styles;

		public GUISkin(string name, IEnumerable<string> styleNames)
		{
			this.name = name;
			styles = styleNames.Where(s => s.Trim() != "").Select(s => new GUIStyle { name = s.Trim() }).ToArray();
		}

		public GUIStyle GetStyle(string styleName) { return styles.FirstOrDefault(s => s.name == styleName); }
	}

	public class GUIStyle
	{
		public string name;
		public Font font;
		public float fixedWidth, fixedHeight;

		/// <summary>Plainly: eight pixels a character, sixteen high.</summary>
		public Vector2 CalcSize(GUIContent content) { return new Vector2(content.text.Length * 8, 16); }
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public class Font : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : Component
	{
		public string text = "";
		public Material material = new Material();
	}
}
