// Stand-in for Unity's Renderer, MeshRenderer and TrailRenderer, written from the scripts' calls: they hold their materials and values; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		[SerializeField]
		Material[] m_Materials = new Material[0];

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
		}

		// This renderer's own copy of its first material, made on first use and named "<name> (Instance)".
		// With no material set, a blank default one stands in for it.
		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[] { null };
				MakeOwnCopy(0);
				return m_Materials[0];
			}
		}

		// This renderer's own copies of all its materials.
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
					MakeOwnCopy(i);
				return (Material[])m_Materials.Clone();
			}
		}

		void MakeOwnCopy(int index)
		{
			Material source = m_Materials[index];
			if (source != null && source.owner == this)
				return;
			Material copy = source != null ? new Material(source) : new Material(Shader.Find("Standard")) { name = "Default-Material" };
			copy.name += " (Instance)";
			copy.owner = this;
			// A clone made by Instantiate may share the array with its original, so it is replaced, not written into.
			Material[] slots = (Material[])m_Materials.Clone();
			slots[index] = copy;
			m_Materials = slots;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}
}
