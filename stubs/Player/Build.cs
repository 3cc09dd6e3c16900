// Plain helpers with which the Player builds what the editor's scene and prefab files would hold.
// A scene's objects are created inactive, given their fields, then activated in creation order, so
// Awake sees its fields set as after Unity's deserialisation.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace PlayerHost
{
	public static class Build
	{
		public const int uiLayer = 5;

		static List<GameObject> roots;

		/// <summary>Registers a scene whose content build() creates.</summary>
		public static void Scene(string name, Action build)
		{
			Engine.RegisterScene(name, () => {
				var outer = roots;
				roots = new List<GameObject>();
				build();
				var list = roots;
				roots = outer;
				foreach (var root in list) {
					root.SetActive(true);
				}
			});
		}

		/// <summary>Registers a prefab template under its Resources path; make() builds it from an inactive Root.</summary>
		public static void Prefab(string path, Func<GameObject> make)
		{
			var outer = roots;
			roots = null;
			var go = make();
			roots = outer;
			go.SetActive(false);
			Engine.RegisterResource(path, go);
		}

		/// <summary>An inactive root object, activated when the scene build ends.</summary>
		public static GameObject Root(string name, int layer = 0)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			go.layer = layer;
			if (roots != null) {
				roots.Add(go);
			}
			return go;
		}

		public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
		{
			var go = new GameObject(name);
			go.layer = parent.layer;
			go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		public static T Add<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
		{
			return Child(parent, name, x, y).AddComponent<T>();
		}

		public static UILabel Label(GameObject parent, string name, string text = "", float x = 0, float y = 0)
		{
			var label = Add<UILabel>(parent, name, x, y);
			label.text = text;
			return label;
		}

		public static UISprite Sprite(GameObject parent, string name, string spriteName = "", float x = 0, float y = 0)
		{
			var sprite = Add<UISprite>(parent, name, x, y);
			sprite.spriteName = spriteName;
			return sprite;
		}

		/// <summary>A touchable object; with a text it gets a child label that the screen shows.</summary>
		public static GameObject Button(GameObject parent, string name, string text = null, float x = 0, float y = 0)
		{
			var go = Child(parent, name, x, y);
			go.AddComponent<BoxCollider>().size = new Vector3(120, 60, 1);
			if (text != null) {
				Label(go, "Label", text);
			}
			return go;
		}

		/// <summary>A UI root (layer UI) with its orthographic camera carrying UICamera.</summary>
		public static GameObject UIRoot(string name = "UI Root")
		{
			var root = Root(name, uiLayer);
			root.AddComponent<UIRoot>();
			var camObj = Child(root, "Camera");
			var cam = camObj.AddComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 1f;
			cam.nearClipPlane = -10f;
			cam.farClipPlane = 10f;
			cam.cullingMask = 1 << uiLayer;
			camObj.AddComponent<UICamera>();
			return root;
		}

		/// <summary>A UI object with component T under the newest UI root of the scene being built, or a prefab root.</summary>
		public static T Panel<T>(GameObject parent, string name) where T : Component
		{
			var go = parent != null ? Child(parent, name) : Root(name, uiLayer);
			return go.AddComponent<T>();
		}

		/// <summary>
		/// Fills each unset field of c whose type is an engine or NGUI widget type (or a GameObject,
		/// made a button) with a child named after the field, as the prefab would hold it.
		/// </summary>
		public static T Fill<T>(T c) where T : Component
		{
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var type = c.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType) {
				foreach (var field in type.GetFields(flags | BindingFlags.DeclaredOnly)) {
					if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) {
						continue;
					}
					var current = field.GetValue(c) as UnityEngine.Object;
					if (current != null) {
						continue;
					}
					if (field.FieldType == typeof(GameObject)) {
						field.SetValue(c, Button(c.gameObject, field.Name));
					} else if (field.FieldType == typeof(Transform)) {
						field.SetValue(c, Child(c.gameObject, field.Name).transform);
					} else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract
						&& field.FieldType.Assembly == typeof(GameObject).Assembly) {
						field.SetValue(c, Child(c.gameObject, field.Name).AddComponent(field.FieldType));
					}
				}
			}
			return c;
		}

		/// <summary>A blank art placeholder registered under path (an empty object with the given components).</summary>
		public static void Blank(string path, params Type[] components)
		{
			Prefab(path, () => {
				var go = Root(path.Substring(path.LastIndexOf('/') + 1));
				foreach (var type in components) {
					go.AddComponent(type);
				}
				return go;
			});
		}
	}
}
