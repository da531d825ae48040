// Stand-in for Unity's Mesh and MeshFilter, written from the scripts' calls: vertex, index, uv and colour arrays with normals worked out from the triangles; nothing is drawn.
namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] meshVertices = new Vector3[0];
		int[] meshTriangles = new int[0];
		Vector2[] meshUv = new Vector2[0];
		Color[] meshColors = new Color[0];
		internal Vector3[] normals = new Vector3[0];

		// The mesh filter that made this mesh as its own copy (see MeshFilter.mesh).
		internal MeshFilter owner;

		public Mesh()
		{
			name = "";
		}

		// The arrays are copied in and out, so a caller's array and the mesh never alias.
		public Vector3[] vertices
		{
			get { return (Vector3[])meshVertices.Clone(); }
			set { meshVertices = (Vector3[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])meshTriangles.Clone(); }
			set { meshTriangles = (int[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])meshUv.Clone(); }
			set { meshUv = (Vector2[])value.Clone(); }
		}

		public Color[] colors
		{
			get { return (Color[])meshColors.Clone(); }
			set { meshColors = (Color[])value.Clone(); }
		}

		public void Clear()
		{
			meshVertices = new Vector3[0];
			meshTriangles = new int[0];
			meshUv = new Vector2[0];
			meshColors = new Color[0];
			normals = new Vector3[0];
		}

		// Each vertex normal is the normalized sum of the normals of the triangles that use it.
		public void RecalculateNormals()
		{
			Vector3[] sums = new Vector3[meshVertices.Length];
			for (int i = 0; i + 2 < meshTriangles.Length; i += 3) {
				int a = meshTriangles[i], b = meshTriangles[i + 1], c = meshTriangles[i + 2];
				Vector3 face = Vector3.Cross(meshVertices[b] - meshVertices[a], meshVertices[c] - meshVertices[a]);
				sums[a] += face;
				sums[b] += face;
				sums[c] += face;
			}
			for (int i = 0; i < sums.Length; i++)
				sums[i] = sums[i].normalized;
			normals = sums;
		}

		// Bounds are only used for culling when drawing, which does not happen here.
		public void RecalculateBounds()
		{
		}

		// Reordering for the GPU leaves the mesh's content as it is.
		public void Optimize()
		{
		}

		// A hint to the renderer only.
		public void MarkDynamic()
		{
		}

		internal Mesh Copy()
		{
			Mesh copy = new Mesh();
			copy.name = name + " Instance";
			copy.meshVertices = meshVertices;
			copy.meshTriangles = meshTriangles;
			copy.meshUv = meshUv;
			copy.meshColors = meshColors;
			copy.normals = normals;
			return copy;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		// This filter's own copy of its mesh, made on first use, so edits do not reach other users of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null || sharedMesh.owner != this) {
					Mesh copy = sharedMesh != null ? sharedMesh.Copy() : new Mesh();
					copy.owner = this;
					sharedMesh = copy;
				}
				return sharedMesh;
			}
		}
	}
}
