// Stand-in for the engine's player loop (scene table, frames, scene loads, quit), written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class FrameLoop
	{
		// Scene name -> builder that creates the scene's root objects.
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		public static bool QuitRequested;

		static bool s_RuntimeInitDone;
		static bool s_ShutdownDone;
		static string s_PendingScene;
		static bool s_PendingAdditive;

		// [RuntimeInitializeOnLoadMethod] methods (once), then the scene at once.
		public static void Start(string scene)
		{
			if (!s_RuntimeInitDone)
			{
				s_RuntimeInitDone = true;
				RunRuntimeInitializers();
			}
			Load(scene, false);
		}

		public static void Step()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			Engine.RunPendingStarts();
			while (Time.NextFixedStep())
			{
				Time.s_InFixed = true;
				try
				{
					Engine.RunPendingStarts();
					ForEachRunning(m => m.FixedUpdate);
					PhysicsWorld.Step(Time.fixedDeltaTime);
					Coroutines.RunFixed();
				}
				finally
				{
					Time.s_InFixed = false;
				}
			}
			Engine.RunPendingStarts();
			ForEachRunning(m => m.Update);
			Coroutines.RunFrame();
			Engine.RunPendingStarts();
			ForEachRunning(m => m.LateUpdate);
			GUIRecorder.BeginFrame();
			ForEachRunning(m => m.OnGUI);
			GUIRecorder.EndFrame();
			Coroutines.RunEndOfFrame();
			Engine.ProcessDestroys();
			if (s_PendingScene != null)
			{
				string scene = s_PendingScene;
				s_PendingScene = null;
				Load(scene, s_PendingAdditive);
			}
		}

		// Application.Quit ends the frames: none runs after the one that asked to quit.
		public static void RunFrames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++) Step();
		}

		// Frames of the frame rate (captureFramerate, or 60), whatever timeScale is.
		public static void RunSeconds(float s)
		{
			RunFrames((int)Math.Round(s * Time.FrameRate));
		}

		// OnApplicationQuit to every live object, once.
		public static void Shutdown()
		{
			if (s_ShutdownDone) return;
			s_ShutdownDone = true;
			foreach (Component c in Engine.LiveComponents.ToArray())
				if (!c.IsDead && c.m_Awoken) Messages.Call(c, c.m_Messages.OnApplicationQuit, null);
		}

		// For tests: a fresh engine state.
		public static void Reset()
		{
			Engine.Clear();
			Coroutines.Reset();
			Time.Reset();
			Input.Reset();
			GUIRecorder.Reset();
			PhysicsWorld.Reset();
			Resources.Reset();
			Screen.Reset();
			Object.ResetIds();
			Application.s_LoadedLevelName = "";
			Application.targetFrameRate = -1;
			QualitySettings.antiAliasing = 0;
			s_PendingScene = null;
			s_PendingAdditive = false;
			s_RuntimeInitDone = false;
			s_ShutdownDone = false;
			QuitRequested = false;
		}

		internal static void RequestLoad(string scene, bool additive)
		{
			s_PendingScene = scene ?? "";
			s_PendingAdditive = additive;
		}

		static void ForEachRunning(Func<Messages.TypeMessages, MethodInfo> message)
		{
			List<Component> live = Engine.LiveComponents;
			int n = live.Count;
			for (int i = 0; i < n && i < live.Count; i++)
			{
				Component c = live[i];
				MethodInfo m = message(c.m_Messages);
				if (m == null || !c.m_Started || !c.IsRunning) continue;
				Messages.Call(c, m, null);
			}
		}

		static void Load(string scene, bool additive)
		{
			if (!additive)
			{
				Engine.DestroySceneObjects();
				Application.s_LoadedLevelName = scene;
				Time.LevelLoaded();
			}
			Action builder;
			if (!Scenes.TryGetValue(scene, out builder))
			{
				Debug.Log("Scene '" + scene + "' is not in the scene table: loaded as an empty scene");
				return;
			}
			int from = Engine.SceneCount;
			Engine.DeferAwake++;
			try
			{
				builder();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				Engine.DeferAwake--;
			}
			Engine.AwakenScene(from, Engine.SceneCount);
		}

		static bool UsesEngine(Assembly a)
		{
			return a == typeof(Object).Assembly || Array.Exists(a.GetReferencedAssemblies(), n => n.Name == "UnityEngine");
		}

		static void RunRuntimeInitializers()
		{
			// The game library may not be loaded yet: load what the loaded users of the engine refer to.
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!UsesEngine(a)) continue;
				foreach (AssemblyName name in a.GetReferencedAssemblies())
				{
					try { Assembly.Load(name); }
					catch (Exception) { }
				}
			}
			List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			assemblies.Sort((a, b) => string.CompareOrdinal(a.FullName, b.FullName));
			foreach (Assembly a in assemblies)
			{
				if (!UsesEngine(a)) continue;
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
				Array.Sort(types, (x, y) => string.CompareOrdinal(x.FullName, y.FullName));
				foreach (Type t in types)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false) || m.GetParameters().Length != 0) continue;
						try { m.Invoke(null, null); }
						catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
					}
				}
			}
		}
	}
}
