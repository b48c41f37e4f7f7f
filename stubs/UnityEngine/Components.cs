// Stand-in for the Unity 4 engine's built-in components and assets. Nothing is drawn: each keeps
// the state a renderer, the physics or the audio would use, so that the host can read it back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		public bool enabled { get; set; } = true;

		/// <summary>The first read gives this renderer its own copy of its first material.</summary>
		public Material material
		{
			// Each copy keeps the source's name, while Unity appends " (Instance)" to the name of
			// a material it copies for a renderer.
			get { if (mats.Length == 0) return null; Own(0); return mats[0]; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		/// <summary>Reading gives this renderer its own copies and returns a new array.</summary>
		public Material[] materials
		{
			get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
			set { mats = (Material[])value.Clone(); }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } }
		void Own(int i)
		{
			if (mats[i] != null && mats[i].owner != this) mats[i] = new Material(mats[i]) { owner = this };
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		Mesh shared;
		public Mesh sharedMesh { get { return shared; } set { shared = value; } }
		/// <summary>The filter's own copy of its mesh, made on first read.</summary>
		public Mesh mesh
		{
			get
			{
				if (shared != null && shared.owner != this) shared = new Mesh(shared) { owner = this };
				return shared;
			}
			set { shared = value; }
		}
	}

	public class Mesh : Object
	{
		[NonSerialized] internal Object owner;
		List<int[]> submeshes = new List<int[]> { new int[0] };
		public Mesh() { }
		internal Mesh(Mesh source)
		{
			name = source.name;
			vertices = source.vertices;
			submeshes = source.submeshes.Select(t => (int[])t.Clone()).ToList();
		}
		Vector3[] verts = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		/// <summary>
		/// Setting a smaller count leaves every submesh in place in this stub, whereas Unity drops
		/// the extra ones.
		/// </summary>
		public int subMeshCount { get { return submeshes.Count; } set { while (submeshes.Count < value) submeshes.Add(new int[0]); } }
		public int[] GetTriangles(int submesh) { return (int[])submeshes[submesh].Clone(); }
		/// <summary>
		/// An index past the last submesh makes the mesh grow to fit it here; Unity logs an error
		/// and sets nothing.
		/// </summary>
		public void SetTriangles(int[] triangles, int submesh) { subMeshCount = submesh + 1; submeshes[submesh] = (int[])triangles.Clone(); }
		/// <summary>Normals are the renderer's part; the stand-in keeps none.</summary>
		public void RecalculateNormals() { }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name yields a shader in this stub, made on first request and then reused, whereas
		/// Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!shaders.ContainsKey(name)) shaders[name] = new Shader { name = name };
			return shaders[name];
		}
	}

	public class Material : Object
	{
		[NonSerialized] internal Object owner;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; floats.TryGetValue(propertyName, out v); return v; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; colors.TryGetValue(propertyName, out c); return c; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; textures.TryGetValue(propertyName, out t); return t; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; offsets.TryGetValue(propertyName, out v); return v; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return scales.TryGetValue(propertyName, out v) ? v : new Vector2(1, 1);
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}
		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
		public void SetPixels32(Color32[] colors) { pixels = (Color32[])colors.Clone(); }
		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}
		/// <summary>Uploading to the graphics card is the renderer's part.</summary>
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is dropped, while Unity keeps it as the texture's depth.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public bool isPowerOfTwo { get; set; }
	}

	public class Cubemap : Texture
	{
		public Cubemap(int size) { width = height = size; }
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return Host.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public float farClipPlane { get; set; } = 1000;
		public float[] layerCullDistances { get; set; } = new float[32];
		public RenderTexture targetTexture { get; set; }
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1;
		public LightShadows shadows { get; set; }
	}

	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1;
		/// <summary>The physics' part: the host sets it.</summary>
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public float volume { get; set; } = 1;
		/// <summary>
		/// There is no clip here, so Play always sets isPlaying, and it stays true until Stop; in
		/// Unity it stays false without a clip and turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<AvatarIKGoal, float> positionWeights = new Dictionary<AvatarIKGoal, float>();
		readonly Dictionary<AvatarIKGoal, float> rotationWeights = new Dictionary<AvatarIKGoal, float>();
		readonly Dictionary<AvatarIKGoal, Vector3> positions = new Dictionary<AvatarIKGoal, Vector3>();
		readonly Dictionary<AvatarIKGoal, Quaternion> rotations = new Dictionary<AvatarIKGoal, Quaternion>();

		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { positionWeights[goal] = value; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { rotationWeights[goal] = value; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { positions[goal] = goalPosition; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { rotations[goal] = goalRotation; }
		public float GetIKPositionWeight(AvatarIKGoal goal) { float w; positionWeights.TryGetValue(goal, out w); return w; }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 p; positions.TryGetValue(goal, out p); return p; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class Collision
	{
		public Collision(GameObject gameObject, Vector3 relativeVelocity)
		{
			this.gameObject = gameObject;
			this.relativeVelocity = relativeVelocity;
		}
		public GameObject gameObject { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
	}

	public struct Touch
	{
		public Vector2 deltaPosition { get; set; }
	}

	public class GUIStyle
	{
	}
}
