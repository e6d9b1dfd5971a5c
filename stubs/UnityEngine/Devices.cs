// A stand-in for the Unity engine: renderers, cameras, sound, animation and a plain physics step.
// Sound, animation and drawing keep what was asked in Engine.log and draw or play nothing.
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { HideAndDontSave }

	public class Shader : Object
	{
		public HideFlags hideFlags;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Shader shader = new Shader();
		public HideFlags hideFlags;
		public Texture mainTexture;

		public Material() { }
		public Material(string contents) { name = "shader material"; }

		public void SetColor(string propertyName, Color c) { color = c; }
		public void SetTexture(string propertyName, Texture texture) { mainTexture = texture; }
		public void SetPass(int pass) { Engine.log.Add("material " + name + " pass " + pass + " texture " + mainTexture.name); }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { }
	}

	public static class GL
	{
		public const int QUADS = 7;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { Engine.log.Add("GL quads on " + (RenderTexture.active == null ? "screen" : RenderTexture.active.name)); }
		public static void TexCoord2(float x, float y) { }
		public static void Vertex3(float x, float y, float z) { }
		public static void End() { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices, normals;
		public Vector2[] uv;
		public Color[] colors;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		private Mesh own;

		/// <summary>Each filter hands out a mesh of its own.</summary>
		public Mesh mesh { get { return own ?? (own = new Mesh()); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material own;

		/// <summary>Each renderer gets a material of its own on first use.</summary>
		public Material material { get { return own ?? (own = new Material()); } }

		/// <summary>Whether the object lies inside the view of a camera of the scene.</summary>
		public bool isVisible
		{
			get { return Engine.All<Camera>().Any(c => c.Sees(transform.position)); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class Camera : Component
	{
		public float fieldOfView = 60f;
		public RenderTexture targetTexture;

		internal bool Sees(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float half = v.z * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return v.z > 0.3f && Mathf.Abs(v.y) <= half && Mathf.Abs(v.x) <= half * Screen.width / Screen.height;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		private float started = float.MinValue;

		public void Play()
		{
			started = Time.time;
			Engine.log.Add("sound " + (clip == null ? gameObject.name : clip.name));
		}

		public bool isPlaying { get { return clip != null && Time.time - started < clip.length; } }
	}

	public class Animation : Component
	{
		private string playing;

		public void CrossFade(string animation)
		{
			if (animation == playing) return;
			playing = animation;
			Engine.log.Add("animation " + gameObject.name + " " + animation);
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	/// <summary>An axis-aligned box of the object's scale.</summary>
	public class BoxCollider : Component { }

	/// <summary>
	/// A ball of the object's scale and a mass of 1: forces move it in FixedUpdate, and it stops at the box colliders
	/// of the scene, sending OnCollisionEnter with the collider it meets.
	/// </summary>
	public class Rigidbody : Component
	{
		private Vector3 velocity;
		public float drag;
		private Vector3 force;
		private BoxCollider[] touching = new BoxCollider[0];

		public void AddForce(Vector3 f) { force += f; }

		internal void Step(float dt)
		{
			velocity = (velocity + force * dt) * Mathf.Clamp(1f - drag * dt, 0f, 1f);
			force = Vector3.zero;
			BoxCollider[] hits = Move(new Vector3(velocity.x * dt, 0, 0)).Concat(Move(new Vector3(0, 0, velocity.z * dt))).ToArray();
			foreach (BoxCollider box in hits.Except(touching).Distinct())
				gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = box.gameObject });
			touching = hits;
		}

		/// <summary>Moves by the step; a collider in the way stops the ball against its face.</summary>
		private BoxCollider[] Move(Vector3 step)
		{
			Vector3 p = transform.position + step;
			float r = transform.localScale.x * 0.5f;
			BoxCollider[] hits = Engine.All<BoxCollider>().Where(b =>
			{
				Vector3 c = b.transform.position, h = b.transform.localScale * 0.5f;
				return Mathf.Abs(p.x - c.x) < h.x + r && Mathf.Abs(p.y - c.y) < h.y + r && Mathf.Abs(p.z - c.z) < h.z + r;
			}).ToArray();
			foreach (BoxCollider b in hits)
			{
				Vector3 c = b.transform.position, h = b.transform.localScale * 0.5f;
				if (step.x != 0) { p.x = c.x - System.Math.Sign(step.x) * (h.x + r); velocity.x = 0; }
				if (step.z != 0) { p.z = c.z - System.Math.Sign(step.z) * (h.z + r); velocity.z = 0; }
			}
			transform.position = p;
			return hits;
		}
	}
}
