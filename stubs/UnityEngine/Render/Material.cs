// Stand-in for Unity's Material, written from the scripts' calls: a shader and a dictionary of named colours, textures, texture offsets and floats.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;

		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		// The renderer that made this material as its own copy (see Renderer.material).
		internal Renderer owner;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = "";
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
			floats = new Dictionary<string, float>(source.floats);
		}

		// A property never set reads as the type's zero value.
		public Color GetColor(string name)
		{
			Color value;
			colors.TryGetValue(name, out value);
			return value;
		}

		public void SetColor(string name, Color value)
		{
			colors[name] = value;
		}

		public Texture GetTexture(string name)
		{
			Texture value;
			textures.TryGetValue(name, out value);
			return value;
		}

		public void SetTexture(string name, Texture value)
		{
			textures[name] = value;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			textureOffsets[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			floats.TryGetValue(name, out value);
			return value;
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}
	}
}
