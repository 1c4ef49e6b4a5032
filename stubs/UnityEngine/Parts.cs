// Stands in for the Unity engine's GUI, camera, text and texture, and for its sound, mesh,
// particle and animation parts, which keep what they are given and play or draw nothing. Not
// Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Records each control drawn, kind and text, for the host; a Button is true once when the host
	/// clicked its caption.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin;
		internal static readonly List<(string kind, string text)> drawn = new List<(string, string)>();
		internal static string click, typed, focused = "", nextName = "";
		internal static float? slid;

		public static void Label(Rect position, string text) { drawn.Add(("Label", text)); }
		public static void Box(Rect position, string text) { drawn.Add(("Box", text)); }

		public static bool Button(Rect position, string text)
		{
			drawn.Add(("Button", text));
			if (click != text)
				return false;
			click = null;
			return true;
		}

		public static string TextField(Rect position, string text)
		{
			if (typed != null)
			{
				text = typed;
				typed = null;
				focused = nextName;
			}
			drawn.Add(("TextField", text));
			return text;
		}

		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue)
		{
			if (slid != null)
				value = System.Math.Clamp(slid.Value, leftValue, rightValue - size);
			slid = null;
			drawn.Add(("HorizontalScrollbar", value.ToString()));
			return value;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void SetNextControlName(string name) { nextName = name; }
		public static string GetNameOfFocusedControl() { return focused; }

		internal static void Clear()
		{
			click = typed = null;
			slid = null;
		}
	}

	public class GUIStyle
	{
		public float fixedWidth;
	}

	public class GUISkin : Object
	{
		public GUIStyle verticalScrollbarThumb = new GUIStyle();
	}

	public class Camera : Component
	{
		/// <summary>
		/// The first active object of the scene with a Camera.
		/// </summary>
		public static Camera main
		{
			get { return Engine.objects.Where(o => o.active).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Mesh : Object { }
	public class Material : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
		public void Clear() { }
	}

	public class ParticleEmitter : Component
	{
		public void Emit() { }
	}

	public class Animation : Component
	{
		public void Play() { }
	}
}
