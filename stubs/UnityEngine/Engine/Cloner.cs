// Stand-in for Unity's Instantiate: clones a hierarchy by its serialized fields, pointing references inside it at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Transform parent, bool worldStays, bool hasPose, Vector3 pos, Quaternion rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component) src = ((Component)original).gameObject;
			if ((object)src == null) {
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				CopyFields(original, copy, map);
				return copy;
			}

			List<Component> pairs = new List<Component>();
			GameObject root = Build(src, null, map, pairs);
			root.m_Active = false;
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			root.name = src.name + "(Clone)";

			Transform rt = root.tr, st = src.tr;
			if (parent != null) {
				rt.m_Parent = parent;
				parent.children.Add(rt);
				Engine.MoveToScene(root, parent.go.sceneData);
			}
			if (hasPose) {
				rt.rotation = rot;
				rt.position = pos;
			} else if (parent == null || worldStays) {
				rt.rotation = st.rotation;
				rt.position = st.position;
			} else {
				rt.localRotation = st.localRotation;
				rt.localPosition = st.localPosition;
			}
			rt.localScale = st.localScale;
			root.SetActive(Engine.IsTemplate(src) || src.m_Active);
			return (Object)map[original];
		}

		// Creates the clone's objects and components (no life cycle: the root stays inactive while it is built).
		static GameObject Build(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject g = new GameObject(src.name);
			if (parent == null) g.m_Active = false;
			else {
				g.tr.m_Parent = parent;
				parent.children.Add(g.tr);
				g.sceneData = parent.go.sceneData;
				g.m_Active = src.m_Active;
			}
			g.tag = src.tag;
			g.layer = src.layer;
			map[src] = g;
			map[src.tr] = g.tr;
			g.tr.localPosition = src.tr.localPosition;
			g.tr.localRotation = src.tr.localRotation;
			g.tr.localScale = src.tr.localScale;
			foreach (Component c in src.comps) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				Engine.Attach(g, n);
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform ch in src.tr.children) Build(ch.go, g.tr, map, pairs);
			return g;
		}

		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] r;
			if (fieldCache.TryGetValue(type, out r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
				}
			}
			r = list.ToArray();
			fieldCache[type] = r;
			return r;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType())) {
				object v;
				if (Convert(f.GetValue(src), map, out v)) f.SetValue(dst, v);
			}
		}

		static bool IsPlainSerializable(Type t)
		{
			if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t)) return false;
			for (; t != null && t != typeof(object); t = t.BaseType) {
				if (t.IsDefined(typeof(SerializableAttribute), false)) return true;
			}
			return false;
		}

		// The value a clone's field gets; false when the field is not serialized (the clone keeps its default).
		static bool Convert(object v, Dictionary<object, object> map, out object r)
		{
			r = v;
			// A null field stays null here, while Unity's serializer fills a null field of a
			// serializable class type with a new instance.
			if (v == null || v is string) return true;
			Object uo = v as Object;
			if ((object)uo != null) {
				object m;
				if (map.TryGetValue(uo, out m)) r = m;
				return true;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is decimal) return true;
			if (t.IsValueType) {
				if (IsPlainSerializable(t)) {
					object box = RuntimeHelpers.GetUninitializedObject(t);
					CopyFields(v, box, map);
					r = box;
				}
				return true;
			}
			object seen;
			// A plain object met twice maps to one clone, so shared references and cycles survive
			// here; Unity serializes such objects by value, giving each field its own copy.
			if (map.TryGetValue(v, out seen)) {
				r = seen;
				return true;
			}
			if (t.IsArray) {
				Array a = (Array)v;
				if (a.Rank != 1) return false;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) {
					object e;
					if (!Convert(a.GetValue(i), map, out e)) return false;
					n.SetValue(e, i);
				}
				r = n;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)v, n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (object item in l) {
					object e;
					if (!Convert(item, map, out e)) return false;
					n.Add(e);
				}
				r = n;
				return true;
			}
			// The runtime type decides here, so a derived instance keeps its own type and fields,
			// while Unity serializes by the field's declared type.
			if (!IsPlainSerializable(t)) return false;
			object o;
			try {
				o = Activator.CreateInstance(t, true);
			} catch (MissingMethodException) {
				o = RuntimeHelpers.GetUninitializedObject(t);
			}
			map[v] = o;
			CopyFields(v, o, map);
			r = o;
			return true;
		}
	}
}
