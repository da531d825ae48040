// Stand-in for Unity's Debug, written from the scripts' calls: one line per message to standard error.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string prefix, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			// Unlike Unity's console, a multi-line message is flattened onto one line.
			Console.Error.WriteLine(prefix + text.Replace("\r", "").Replace("\n", " | "));
		}

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }

		public static void LogException(Exception exception)
		{
			string where = "";
			if (exception.StackTrace != null)
			{
				string first = exception.StackTrace.Split('\n')[0].Trim();
				if (first.Length > 0) where = " (" + first + ")";
			}
			Write("Exception: ", exception.GetType().Name + ": " + exception.Message + where);
		}

		// Nothing is drawn.
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
