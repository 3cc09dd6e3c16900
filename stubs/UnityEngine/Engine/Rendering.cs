// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, LineRenderer, Material and Shader: the values are kept, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new shader of that name here, unlike Unity, which returns null when no
		/// shader of that name is found.
		/// </summary>
		public static Shader Find(string name) {
			var shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object {
		public Shader shader;
		public Texture mainTexture;
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader) {
			this.shader = shader;
		}

		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color {
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string name, Color value) {
			colors[name] = value;
		}

		// Unset colours are white, the usual shader default for _Color.
		public Color GetColor(string name) {
			Color c;
			return colors.TryGetValue(name, out c) ? c : Color.white;
		}
	}

	public class Renderer : Component {
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private Material[] m_Materials = new Material[0];
		// true once .material/.materials made this renderer's own copies
		private bool ownMaterials;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled != value) {
					m_Enabled = value;
					EnabledChanged();
				}
			}
		}

		internal override bool IsEnabledSelf {
			get { return m_Enabled; }
		}

		// As Unity: the first use copies the shared materials into this renderer's own instances.
		public Material[] materials {
			get {
				if (!ownMaterials) {
					if (m_Materials.Length == 0) {
						m_Materials = new[] { new Material(Shader.Find("Standard")) };
					}
					for (int i = 0; i < m_Materials.Length; i++) {
						if (m_Materials[i] != null) {
							var copy = new Material(m_Materials[i]);
							copy.name = m_Materials[i].name + " (Instance)";
							m_Materials[i] = copy;
						}
					}
					ownMaterials = true;
				}
				return (Material[])m_Materials.Clone();
			}
			set {
				m_Materials = (Material[])value.Clone();
				ownMaterials = true;
			}
		}

		public Material material {
			get { return materials[0]; }
			set { materials = new[] { value }; }
		}

		// No mesh: a box of the object's scale around its position.
		public Bounds bounds {
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SkinnedMeshRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		public float startWidth = 1f;
		public float endWidth = 1f;
		public Color startColor = Color.white;
		public Color endColor = Color.white;
		[SerializeField] private Vector3[] m_Positions = new Vector3[0];

		public int positionCount {
			get { return m_Positions.Length; }
			set { Array.Resize(ref m_Positions, Math.Max(value, 0)); }
		}

		public int numPositions {
			get { return positionCount; }
			set { positionCount = value; }
		}

		public void SetWidth(float start, float end) {
			startWidth = start;
			endWidth = end;
		}

		public void SetColors(Color start, Color end) {
			startColor = start;
			endColor = end;
		}

		public void SetPosition(int index, Vector3 position) {
			m_Positions[index] = position;
		}
	}
}
