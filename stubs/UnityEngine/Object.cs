// Stand-in for the Unity engine (not Unity's code): objects, components, transforms and messages,
// doing the real work for the game's scripts on this console player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Mimics Unity's object model in memory. An object counts as null once it is destroyed. A game
	/// object holds a list of components, and transforms chain to their parents to get world
	/// position, angle and scale. SendMessage and Instantiate work through reflection, and live
	/// objects are tracked in the PlayerLoop registry.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Deep copy of a GameObject's hierarchy (or of a component's GameObject), placed in the scene and woken.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneInto(null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				var c = pair.Value as Component;
				if (c != null && !(c is Transform)) c.RemapFields(map);
			}
			// Only the position is applied here. The rotation argument is ignored and the copy
			// keeps the source's angles, unlike Unity, which gives the copy the rotation passed
			// in.
			copy.transform.position = position;
			foreach (var go in copy.SelfAndDescendants()) PlayerLoop.Register(go);
			foreach (var go in copy.SelfAndDescendants()) foreach (var c in go.components) PlayerLoop.Add(c);
			return original is GameObject ? (Object)copy : map[original];
		}
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) PlayerLoop.ScheduleDestroy(obj, Time.time + t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			foreach (var g in go.SelfAndDescendants()) g.persistent = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool persistent, isPrefab;
		bool activeSelf = true;
		public string tag = "Untagged";
		public bool isStatic;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			PlayerLoop.Register(this);
		}
		GameObject(string name, bool register) { this.name = name; }

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool active
		{
			get { return activeSelf; }
			set { activeSelf = value; }
		}
		public void SetActiveRecursively(bool state) { foreach (var g in SelfAndDescendants()) g.activeSelf = state; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!isPrefab) PlayerLoop.Add(c);
			return c;
		}
		public Component AddComponent(string className) { return AddComponent(PlayerLoop.FindType(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() where T : class { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T[] GetComponents<T>() where T : class { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren<Component>().FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponentsInChildren<T>() where T : class
		{
			return SelfAndDescendants().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (var child in transform.children.ToList())
				foreach (var g in child.gameObject.SelfAndDescendants()) yield return g;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options, true); }

		/// <summary>Calls the named method, of any visibility, on every script of this object; with an argument where it takes one.</summary>
		void SendMessage(string methodName, object value, SendMessageOptions options, bool hasValue)
		{
			bool received = false;
			foreach (var c in components.ToList())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				foreach (var m in PlayerLoop.Methods(c.GetType(), methodName))
				{
					var ps = m.GetParameters();
					if (ps.Length > 1 || (ps.Length == 1 && hasValue && value != null && !ps[0].ParameterType.IsInstanceOfType(value))) continue;
					received = true;
					PlayerLoop.Invoke(m, c, ps.Length == 1 ? new[] { hasValue ? value : null } : null);
					break;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		/// <summary>
		/// This stub matches the whole name only. Unity's GameObject.Find also treats a name that
		/// contains '/' as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return PlayerLoop.Live().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// In this stub a tag that is not defined just finds nothing, while Unity throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return PlayerLoop.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return PlayerLoop.Live().Where(g => g.tag == tag).ToArray(); }

		internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name, false) { tag = tag, isStatic = isStatic, activeSelf = activeSelf };
			map[this] = copy;
			foreach (var c in components)
			{
				if (c.destroyed) continue;
				Component cc = c is Transform ? new Transform() : c.Clone();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			var t = copy.transform;
			t.localPosition = transform.localPosition; t.localEulerAngles = transform.localEulerAngles; t.localScale = transform.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (var child in transform.children) child.gameObject.CloneInto(t, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }

		internal virtual Component Clone() { var c = (Component)MemberwiseClone(); c.destroyed = false; return c; }

		/// <summary>After Instantiate: fields naming objects of the copied hierarchy point at the copies, and arrays are the copy's own.</summary>
		internal void RemapFields(Dictionary<Object, Object> map)
		{
			for (var type = GetType(); type != typeof(Component); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					var arr = v as Array;
					if (arr != null && !f.FieldType.GetElementType().IsValueType)
					{
						arr = (Array)arr.Clone();
						for (int i = 0; i < arr.Length; i++) { var o = arr.GetValue(i) as Object; Object m; if (!ReferenceEquals(o, null) && map.TryGetValue(o, out m)) arr.SetValue(m, i); }
						f.SetValue(this, arr);
					}
					else if (arr != null) f.SetValue(this, arr.Clone());
					else { var o = v as Object; Object m; if (!ReferenceEquals(o, null) && map.TryGetValue(o, out m)) f.SetValue(this, m); }
				}
		}
	}

	/// <summary>Position, z-turn and scale relative to the parent.</summary>
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position, e = eulerAngles;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p; eulerAngles = e;
			}
		}

		internal Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles
		{
			get { return parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentT == null ? value : value - parentT.eulerAngles; }
		}
		/// <summary>p turned by degrees about z.</summary>
		static Vector3 Turn(Vector3 p, float degrees)
		{
			float a = degrees * Mathf.Deg2Rad, c = Mathf.Cos(a), s = Mathf.Sin(a);
			return new Vector3(p.x * c - p.y * s, p.x * s + p.y * c, p.z);
		}
		/// <summary>
		/// Only the z angle is used here, while Unity applies the full three-axis rotation when
		/// transforming a point.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return Turn(Vector3.Scale(p, lossyScale), eulerAngles.z) + position; }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 r = Turn(p - position, -eulerAngles.z), sc = lossyScale;
			return new Vector3(r.x / sc.x, r.y / sc.y, sc.z == 0 ? r.z : r.z / sc.z);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(Vector3 v) { position = position + Turn(v, eulerAngles.z); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}
}
