// Stand-in for the engine's object model (UnityEngine: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, Coroutine): a plain object tree; messages (Awake, Start, Update, ...) are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }
		internal static bool Alive(Object o) => o is not null && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) ? true : a is null ? !Alive(b) : b is null ? !Alive(a) : false;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b ? this == b : o == null && !Alive(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj)
		{
			// Destroy takes effect at once here. Unity destroys the object after the current
			// Update loop, so until then it still answers as alive.
			if (!Alive(obj)) return;
			if (obj is GameObject go) go.Kill();
			else if (obj is Component c && c is not Transform) { c.destroyed = true; c.gameObject?.comps.Remove(c); }
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child's root is marked persistent here, whereas Unity keeps only root objects and
			// ignores a child with a warning.
			if (go is not null) go.transform.root.gameObject.persistent = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null) return null;
			var map = new Dictionary<object, object>();
			GameObject go = GameObject.CloneTree(src, null, map);
			go.name = src.name + "(Clone)";
			go.transform.position = position;
			go.transform.rotation = rotation;
			foreach (Component k in map.Values.OfType<Component>())
				for (Type t = k.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(k);
						if (v is Object && map.TryGetValue(v, out object nv)) f.SetValue(k, nv);
					}
			Engine.AwakeTree(go);
			return original is Component oc ? (Object)map[oc] : go;
		}

		public static Object[] FindObjectsOfType(Type type) =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Cast<Object>().Prepend(g)).Where(type.IsInstanceOfType).ToArray();
	}

	public class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true, persistent;
		Transform tr;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			Engine.objects.Add(this);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeInHierarchy => active && !destroyed && (tr.parent is null || tr.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (value) Engine.AwakeTree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in tr.All()) t.gameObject.active = state;
			if (state) Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour m) Engine.AwakeOne(m);
			return c;
		}

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public void SendMessage(string methodName, object value = null) { foreach (var m in comps.OfType<MonoBehaviour>().ToArray()) Engine.Send(m, methodName, value); }

		public static GameObject Find(string name)
		{
			string[] p = name.Split('/', 2);
			foreach (GameObject g in Engine.objects)
			{
				if (g.name != p[0] || !g.activeInHierarchy) continue;
				if (p.Length == 1) return g;
				Transform t = g.tr.Find(p[1]);
				if (t is not null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// A tag no object uses gives an empty array in this stub, whereas Unity throws for a tag
		/// that is not defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		internal void Kill()
		{
			foreach (Transform t in tr.All().Reverse())
			{
				GameObject g = t.gameObject;
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
				Engine.objects.Remove(g);
			}
			tr.SetParent(null);
		}

		internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = go;
			map[src.tr] = go.tr;
			go.tr.SetParent(parent, false);
			go.tr.lp = src.tr.lp; go.tr.lr = src.tr.lr; go.tr.ls = src.tr.ls;
			foreach (Component c in src.comps)
			{
				if (c is Transform) continue;
				Component k = c.Clone();
				k.go = go;
				go.comps.Add(k);
				map[c] = k;
			}
			foreach (Transform ch in src.tr.kids.ToArray()) CloneTree(ch.gameObject, go.tr, map);
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go?.name; set { if (go is not null) go.name = value; } }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
		internal virtual Component Clone() { var c = (Component)MemberwiseClone(); c.destroyed = false; return c; }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Coroutine
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Coroutine wait;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { frame = Time.frameCount };
			c.stack.Push(routine);
			routines.Add(c);
			Engine.Step(this, c);
			return c;
		}

		public static void print(object message) => Debug.Log(message);

		internal override Component Clone()
		{
			var m = (MonoBehaviour)base.Clone();
			m.awoken = m.started = false;
			m.routines = new List<Coroutine>();
			return m;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Transform parent { get => par; set => SetParent(value); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 w = position;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			if (worldPositionStays) position = w;
		}
		public Transform root => par is null ? this : par.root;
		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 position
		{
			// Parent scale is left out of the world position here, unlike Unity, which scales the
			// local position by the parents' scale.
			get => par is null ? lp : par.position + par.rotation * lp;
			set => lp = par is null ? value : Quaternion.Inverse(par.rotation) * (value - par.position);
		}
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Quaternion rotation
		{
			get => par is null ? lr : par.rotation * lr;
			set => lr = par is null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 forward => rotation * Vector3.forward;
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.kids.FirstOrDefault(k => k.name == part);
				if (t is null) return null;
			}
			return t;
		}

		internal IEnumerable<Transform> All() => kids.SelectMany(k => k.All()).Prepend(this);
	}
}
