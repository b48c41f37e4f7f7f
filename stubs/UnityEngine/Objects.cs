// Stand-in for the Unity 4 engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, written from the game's calls. Host (Host.cs) runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] internal int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return id; }
		/// <summary>
		/// Gives the bare name, unlike Unity, which adds the type in brackets after it.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>
		/// Destroys at once here, unlike Unity, whose Destroy waits until the end of the current
		/// frame, so the object stays usable until then.
		/// </summary>
		public static void Destroy(Object obj) { DestroyImmediate(obj); }
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) go.DestroyTree();
			else if (c != null) { c.go.components.Remove(c); c.destroyed = true; }
			else obj.destroyed = true;
		}
		/// <summary>
		/// Casts to GameObject, so cloning a component throws here, unlike Unity, which clones the
		/// component's whole object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Instantiate((GameObject)original); }
		/// <summary>
		/// Only components are searched here, so asking for GameObject finds nothing, unlike Unity,
		/// which returns the active game objects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = Host.scene.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; } = true;
		internal readonly bool isAsset;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Host.buildingAsset;
			transform = (Transform)AddRaw(typeof(Transform));
			if (!isAsset) Host.scene.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Host.AwakeTree(this);
		}

		public static GameObject Find(string name)
		{
			return Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal Component AddRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			return c;
		}
		public Component AddComponent(Type componentType)
		{
			Component c = AddRaw(componentType);
			if (activeInHierarchy) Host.Awake(c);
			return c;
		}
		public Component AddComponent(string className) { return AddComponent(Host.TypeNamed(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>
		/// Calls the named method, public or private, with no parameter or with arg, on every
		/// component, as NGUI and the physics do.
		/// </summary>
		public void SendMessage(string methodName, object arg = null)
		{
			foreach (Component c in components.ToArray()) Host.Call(c, methodName, arg);
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			if (transform.parentT != null) transform.parentT.children.Remove(transform);
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			Host.scene.Remove(this);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		/// <summary>Active objects only, this one included, as Unity's default.</summary>
		public Component[] GetComponentsInChildren(Type t)
		{
			List<Component> found = new List<Component>();
			Collect(transform, t, found);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
		}
		static void Collect(Transform t, Type type, List<Component> found)
		{
			if (!t.gameObject.activeInHierarchy) return;
			found.AddRange(t.gameObject.components.Where(type.IsInstanceOfType));
			foreach (Transform child in t.children) Collect(child, type, found);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain flag here: changing it calls nothing, unlike Unity, which calls OnEnable or
		/// OnDisable.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		/// <summary>Reparenting keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				// World scale is not kept: localScale stays as it was, unlike Unity, which also
				// adjusts it.
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }

		Matrix4x4 Local { get { return Matrix4x4.TRS(localPos, localRot, localScl); } }
		public Matrix4x4 localToWorldMatrix
		{
			get { return parentT == null ? Local : parentT.localToWorldMatrix * Local; }
		}
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Matrix4x4 inverse = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1 / localScl.x, 1 / localScl.y, 1 / localScl.z))
					* Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(localRot), Vector3.one)
					* Matrix4x4.TRS(Vector3.zero - localPos, Quaternion.identity, Vector3.one);
				return parentT == null ? inverse : inverse * parentT.worldToLocalMatrix;
			}
		}

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.localToWorldMatrix.MultiplyPoint3x4(localPos); }
			set { localPos = parentT == null ? value : parentT.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value, Vector3.up); }
		}
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Matches one direct child by name only, unlike Unity, which also takes a slash-separated
		/// path to a deeper child.
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRot = localRot * Quaternion.Euler(eulerAngles);
			else rotation = Quaternion.Euler(eulerAngles) * rotation;
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0) rotation = Quaternion.LookRotation(dir, worldUp);
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
	}
}
