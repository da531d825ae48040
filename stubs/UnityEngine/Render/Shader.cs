// Stand-in for Unity's Shader, written from the scripts' calls: a named shader; there are no shader programs here.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		Shader(string name)
		{
			this.name = name;
		}

		// The same shader object for the same name.
		public static Shader Find(string name)
		{
			Shader shader;
			if (!shaders.TryGetValue(name, out shader) || shader == null) {
				shader = new Shader(name);
				shaders[name] = shader;
			}
			return shader;
		}
	}
}
