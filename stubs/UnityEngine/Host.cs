// The engine stand-in's host handle: what Unity's player does for the scripts. The example and the
// tests register levels and prefabs here, step frames, feed keys and touches, set the platform,
// and read what was logged, loaded, opened or quit. Nothing in src/ uses it.
// AddComponent and Instantiate run Awake at once, but while a level is being built Awake waits
// until the whole level stands, as Unity awakes a loaded scene after reading its fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		internal static bool buildingAsset, loading;
		internal static string pendingLevel;

		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		public static readonly HashSet<string> Keys = new HashSet<string>();
		public static readonly List<Touch> Touches = new List<Touch>();
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> Loaded = new List<string>();
		public static readonly List<string> Urls = new List<string>();
		public static readonly List<KeyValuePair<string, Color>> GuiLabels = new List<KeyValuePair<string, Color>>();
		public static int Quits;

		/// <summary>Empties the scene and everything registered or recorded; PlayerPrefs stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) go.DestroyTree();
			scene.Clear();
			pendingLevel = null;
			levels.Clear();
			assets.Clear();
			Keys.Clear();
			Touches.Clear();
			Log.Clear();
			Errors.Clear();
			Loaded.Clear();
			Urls.Clear();
			GuiLabels.Clear();
			Quits = 0;
			Platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevelName = "";
			Time.timeSinceLevelLoad = 0;
			QualitySettings.level = 3;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
			GUI.color = Color.white;
			Random.source = new System.Random(1);
			Social.Reset();
		}

		/// <summary>Registers what builds a level when Application.LoadLevel names it.</summary>
		public static void Level(string name, Action build) { levels[name] = build; }

		/// <summary>Builds a prefab for Resources.Load: no script of it runs until it is instantiated.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			buildingAsset = true;
			try
			{
				GameObject root = new GameObject(name);
				build(root);
				assets[name] = root;
				return root;
			}
			finally { buildingAsset = false; }
		}

		public static void Asset(string path, Object asset) { assets[path] = asset; }

		/// <summary>Loads a level now, as the player does at its start.</summary>
		public static void Load(string name)
		{
			Application.LoadLevel(name);
			LoadPending();
		}

		/// <summary>Each frame: Start, FixedUpdate, Update, OnAnimatorIK, OnGUI, then a pending load.</summary>
		public static void Step(int frames = 1, float deltaTime = 0.02f)
		{
			for (int f = 0; f < frames; f++)
			{
				Time.deltaTime = deltaTime;
				Time.fixedDeltaTime = deltaTime;
				Time.timeSinceLevelLoad += deltaTime;
				foreach (MonoBehaviour b in Live())
					if (b.awoken && !b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					{
						b.started = true;
						Call(b, "Start", null);
					}
				Phase("FixedUpdate", g => true);
				Phase("Update", g => true);
				Phase("OnAnimatorIK", g => { Animator a = g.GetComponent<Animator>(); return a != null && a.enabled; });
				GuiLabels.Clear();
				Phase("OnGUI", g => true);
				if (pendingLevel != null) LoadPending();
			}
		}

		/// <summary>NGUI's click on an object.</summary>
		public static void Click(GameObject go) { go.SendMessage("OnClick"); }

		static IEnumerable<MonoBehaviour> Live()
		{
			return scene.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>();
		}

		static void Phase(string message, Func<GameObject, bool> which)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && which(b.gameObject))
					Call(b, message, null);
		}

		static void LoadPending()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in scene.ToArray()) go.DestroyTree();
			scene.Clear();
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			Loaded.Add(name);
			Action build;
			if (!levels.TryGetValue(name, out build)) return;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null) AwakeTree(go);
		}

		internal static void Awake(Component c)
		{
			if (loading || c.go.isAsset || c.awoken || !c.go.activeInHierarchy) return;
			c.awoken = true;
			Call(c, "Awake", null);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (loading || go.isAsset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
		}

		/// <summary>Calls a message on a script; an exception is logged and the frame goes on.</summary>
		internal static void Call(Component c, string name, object arg)
		{
			MethodInfo m = null;
			for (Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length == (arg == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e)
			{
				string error = c.GetType().Name + "." + name + ": " + e.InnerException;
				Errors.Add(error);
				Console.Error.WriteLine("Exception in " + error);
			}
		}

		internal static Type TypeNamed(string className)
		{
			if (!typesByName.ContainsKey(className))
				typesByName[className] = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.First(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
			return typesByName[className];
		}

		/// <summary>
		/// An independent copy of the whole tree: every component with its field values, references
		/// inside the tree pointing at the copy's own parts, plain [Serializable] values copied too.
		/// </summary>
		internal static GameObject Instantiate(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(original, null, map, pairs);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			AwakeTree(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.activeSelf = source.activeSelf;
			go.tag = source.tag;
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component n = c is Transform ? go.transform : go.AddRaw(c.GetType());
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			if (parent != null)
			{
				go.transform.parentT = parent;
				parent.children.Add(go.transform);
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0)
						f.SetValue(target, CopyValue(f.GetValue(source), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object || v is Delegate) return v;
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				map[v] = c;
				for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
				return c;
			}
			if (a != null || (v.GetType().Attributes & TypeAttributes.Serializable) == 0) return v;
			object copy = RuntimeHelpers.GetUninitializedObject(v.GetType());
			map[v] = copy;
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
