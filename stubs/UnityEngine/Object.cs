// Stand-in for UnityEngine.Object, GameObject and Component: the object tree, activation, cloning and destruction.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			// Anything other than a GameObject or a component, such as a Material, comes back as
			// the same instance here, while Unity returns a new copy.
			if (source == null) return original;
			GameObject clone = source.Clone(null);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = source.transform.position;
			bool active = clone.active;
			clone.active = false;
			GameObject.Activate(clone, () => clone.active = active);
			if (original is GameObject) return clone;
			return clone.components[source.components.IndexOf((Component)original)];
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj != null) Engine.destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }
		public static void DestroyImmediate(Object obj) { if (obj != null) obj.DestroyNow(); }
		internal virtual void DestroyNow() { destroyed = true; }
		/// <summary>
		/// This does nothing in this stub, while Unity keeps the object alive when a new scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public int layer;
		/// <summary>
		/// Any string can be stored as the tag here, while Unity throws when the tag is not defined
		/// in the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { Activate(this, () => active = value); }

		// Runs the change, then gives each object of the tree that became active or inactive its calls, as Unity does.
		internal static void Activate(GameObject root, Action change)
		{
			List<GameObject> tree = new List<GameObject>();
			root.Collect(tree);
			bool[] before = tree.ConvertAll(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				if (tree[i].activeInHierarchy == before[i]) continue;
				foreach (Component c in tree[i].components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null) continue;
					if (before[i]) { b.Disabled(true); continue; }
					b.Awaken();
					if (b.enabled && tree[i].activeInHierarchy) b.Enable();
				}
			}
		}

		internal void Collect(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform t in transform.children) t.gameObject.Collect(list);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy)
			{
				b.Awaken();
				if (b.enabled) b.Enable();
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && !m.destroyed) m.Call(methodName, value);
			}
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject g = new GameObject(name) { active = active, layer = layer, tag = tag };
			g.transform.parentTransform = parent;
			if (parent != null) parent.children.Add(g.transform);
			g.transform.localPosition = transform.localPosition;
			g.transform.localScale = transform.localScale;
			g.transform.eulerAngles = transform.eulerAngles;
			for (int i = 1; i < components.Count; i++)
			{
				if (components[i].destroyed) continue;
				Component c = components[i].Copy();
				c.gameObject = g;
				g.components.Add(c);
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(g.transform);
			return g;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			List<GameObject> tree = new List<GameObject>();
			Collect(tree);
			bool wasActive = activeInHierarchy;
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components) { Behaviour b = c as Behaviour; if (b != null && wasActive) b.Disabled(false); c.destroyed = true; }
				g.destroyed = true;
				Engine.objects.Remove(g);
			}
			if (transform.parentTransform != null) transform.parentTransform.children.Remove(transform);
			transform.parentTransform = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal virtual Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.destroyed = false;
			return c;
		}

		internal override void DestroyNow()
		{
			if (this is Transform) { gameObject.DestroyNow(); return; }
			Behaviour b = this as Behaviour;
			if (b != null && gameObject.activeInHierarchy) b.Disabled(false);
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}
}
