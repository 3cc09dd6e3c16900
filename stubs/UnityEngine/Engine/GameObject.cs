// Stand-in for UnityEngine.GameObject: components, active state, tag, layer, scene membership, Find and SendMessage.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool m_Active = true;
		internal SceneData sceneData;
		string m_Tag = "Untagged";
		int m_Layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			Engine.Attach(this, tr);
			Engine.RegisterObject(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public Scene scene { get { return new Scene(sceneData); } }

		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy {
			get {
				for (Transform t = tr; t != null; t = t.m_Parent) if (!t.go.m_Active) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (m_Active == value || destroyed) return;
			bool was = activeInHierarchy;
			m_Active = value;
			bool now = activeInHierarchy;
			if (!was && now) Engine.ActivateTree(this);
			else if (was && !now) Engine.DeactivateTree(this);
		}

		public string tag {
			get { return m_Tag; }
			// Any string is stored here, and null or empty is stored as "Untagged", while Unity
			// throws when the tag is not defined in the project.
			set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}
		public bool CompareTag(string t) { return m_Tag == t; }
		public int layer {
			get { return m_Layer; }
			// Any int is stored here, while Unity rejects a layer outside 0 to 31 with an error
			// and keeps the old one.
			set { m_Layer = value; }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				RequireComponent r = (RequireComponent)a;
				foreach (Type req in new Type[] { r.m_Type0, r.m_Type1, r.m_Type2 }) {
					if (req != null && GetComponent(req) == null) AddComponent(req);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Engine.Attach(this, c);
			if (activeInHierarchy) {
				Engine.Awaken(c);
				if (!c.destroyed && c.IsEnabledSelf && activeInHierarchy) Engine.Enable(c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in comps) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			foreach (Component c in comps) if (c is T && !c.destroyed) r.Add((T)(object)c);
			return r.ToArray();
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
			return r.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			Collect(this, includeInactive, r, true);
			return r.Count > 0 ? r[0] : default(T);
		}
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] r = GetComponentsInChildren(type, includeInactive);
			return r.Length > 0 ? r[0] : null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			Collect(this, includeInactive, r, false);
			return r.ToArray();
		}
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			result.Clear();
			Collect(this, includeInactive, result, false);
		}
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			Collect(this, includeInactive, r, false);
			r.RemoveAll(c => !type.IsInstanceOfType(c));
			return r.ToArray();
		}

		static bool Collect<T>(GameObject g, bool includeInactive, List<T> r, bool first)
		{
			if (!includeInactive && !g.activeInHierarchy) return false;
			foreach (Component c in g.comps) {
				if (c is T && !c.destroyed) {
					r.Add((T)(object)c);
					if (first) return true;
				}
			}
			foreach (Transform ch in g.tr.children) {
				if (Collect(ch.go, includeInactive, r, first) && first) return true;
			}
			return false;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.m_Parent) {
				if (!t.go.activeInHierarchy) continue;
				T c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = tr; t != null; t = t.m_Parent) {
				if (!t.go.activeInHierarchy) continue;
				Component c = t.go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			for (Transform t = tr; t != null; t = t.m_Parent) {
				if (!includeInactive && !t.go.activeInHierarchy) continue;
				r.AddRange(t.go.GetComponents<T>());
			}
			return r.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = activeInHierarchy && Engine.Message(this, methodName, value, true);
			if (!found && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool found = false;
			foreach (Transform t in tr.GetComponentsInChildren<Transform>()) {
				found |= Engine.Message(t.go, methodName, parameter, true);
			}
			if (!found && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		// Active objects of loaded scenes, by name or by "a/b" path ("/a/b" starts at a root).
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.Trim('/').Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject g in Engine.AllObjects()) {
				if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.tr;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) {
					t = t.m_Parent;
					ok = t != null && t.go.name == parts[i];
				}
				if (ok && (!rooted || t.m_Parent == null)) return g;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined in the project just finds nothing here and gives null, while
		/// Unity throws for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Engine.AllObjects()) if (g.m_Tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		/// <summary>
		/// A tag that is not defined in the project gives an empty array here, while Unity throws
		/// for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject g in Engine.AllObjects()) if (g.m_Tag == tag && g.activeInHierarchy) r.Add(g);
			return r.ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
