// Stand-in for Unity's object registry and life cycle (Awake/OnEnable/Start, activation, Destroy), written from the scripts' calls.
// Everything is kept in creation order so that a run is repeatable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Engine
	{
		// > 0 while Resources builds a prefab: the objects made are assets.
		internal static int BuildingAsset;
		// > 0 while a scene builder runs: Awake waits until the whole scene exists.
		internal static int DeferAwake;

		static readonly List<GameObject> s_Scene = new List<GameObject>();
		static readonly List<Component> s_Live = new List<Component>();
		static readonly List<ScriptableObject> s_Scriptables = new List<ScriptableObject>();
		static readonly List<Component> s_PendingStart = new List<Component>();
		static readonly List<Object> s_PendingDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, double>> s_TimedDestroy = new List<KeyValuePair<Object, double>>();

		static Messages.TypeMessages M(Component c)
		{
			return c.m_Messages ?? (c.m_Messages = Messages.Of(c.GetType()));
		}

		// ---- registry ----

		internal static void RegisterGameObject(GameObject go)
		{
			if (!go.m_IsAsset) s_Scene.Add(go);
		}

		internal static void RegisterScriptable(ScriptableObject so) { s_Scriptables.Add(so); }

		internal static int SceneCount { get { return s_Scene.Count; } }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			for (int i = 0; i < s_Scene.Count; i++)
				if (!s_Scene[i].m_Destroyed) yield return s_Scene[i];
		}

		internal static List<Component> LiveComponents { get { return s_Live; } }

		internal static List<Object> FindObjects(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				foreach (ScriptableObject so in s_Scriptables)
					if (!so.m_Destroyed && type.IsInstanceOfType(so)) found.Add(so);
				return found;
			}
			foreach (GameObject go in SceneObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) { found.Add(go); continue; }
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		// ---- life cycle ----

		internal static void ComponentAdded(Component c)
		{
			M(c);
			GameObject go = c.m_GameObject;
			if (go.m_IsAsset) return;
			s_Live.Add(c);
			if (DeferAwake == 0 && go.activeInHierarchy) Awaken(c);
		}

		// For Instantiate: registered, woken later by Activate.
		internal static void ComponentCloned(Component c)
		{
			M(c);
			if (!c.m_GameObject.m_IsAsset) s_Live.Add(c);
		}

		static bool Enabled(Component c)
		{
			Behaviour b = c as Behaviour;
			return b == null || b.m_Enabled;
		}

		internal static void Awaken(Component c)
		{
			if (c.m_Awoken) return;
			c.m_Awoken = true;
			Messages.Call(c, M(c).Awake, null);
			if (c.IsDead) return;
			s_PendingStart.Add(c);
			if (!c.m_GameObject.activeInHierarchy || !Enabled(c) || c.m_OnEnabled) return;
			c.m_OnEnabled = true;
			Messages.Call(c, M(c).OnEnable, null);
		}

		internal static void ActiveChanged(GameObject go, bool now)
		{
			if (go.m_IsAsset) return;
			if (now) Activate(go);
			else Deactivate(go);
		}

		// Awake (first time) and OnEnable down the subtree, stopping where an object turns inactive.
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c.m_Destroyed) continue;
				if (!c.m_Awoken)
				{
					if (DeferAwake == 0) Awaken(c);
				}
				else if (!c.m_OnEnabled && Enabled(c))
				{
					c.m_OnEnabled = true;
					Messages.Call(c, M(c).OnEnable, null);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (child.m_GameObject.m_ActiveSelf) Activate(child.m_GameObject);
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!c.m_OnEnabled) continue;
				c.m_OnEnabled = false;
				Messages.Call(c, M(c).OnDisable, null);
			}
			Coroutines.StopHostedOn(go);
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			GameObject go = b.m_GameObject;
			if (go == null || go.m_IsAsset || !b.m_Awoken || b.IsDead) return;
			if (b.m_Enabled && !b.m_OnEnabled && go.activeInHierarchy)
			{
				b.m_OnEnabled = true;
				Messages.Call(b, M(b).OnEnable, null);
			}
			else if (!b.m_Enabled && b.m_OnEnabled)
			{
				b.m_OnEnabled = false;
				Messages.Call(b, M(b).OnDisable, null);
			}
		}

		// Awake and OnEnable for the objects a scene builder made (construction order).
		internal static void AwakenScene(int from, int to)
		{
			for (int i = from; i < to && i < s_Scene.Count; i++)
			{
				GameObject go = s_Scene[i];
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!go.activeInHierarchy) break;
					if (!c.m_Destroyed && !c.m_Awoken) Awaken(c);
				}
			}
		}

		// Start, before the first FixedUpdate/Update of a behaviour that is enabled and active.
		internal static void RunPendingStarts()
		{
			if (s_PendingStart.Count == 0) return;
			Component[] pending = s_PendingStart.ToArray();
			s_PendingStart.Clear();
			List<Component> keep = new List<Component>();
			foreach (Component c in pending)
			{
				if (c.IsDead || c.m_Started) continue;
				if (!c.IsRunning) { keep.Add(c); continue; }
				c.m_Started = true;
				Messages.Call(c, M(c).Start, null);
			}
			keep.AddRange(s_PendingStart);
			s_PendingStart.Clear();
			s_PendingStart.AddRange(keep);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t <= 0f) s_PendingDestroy.Add(obj);
			else s_TimedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_FrameTime + t));
		}

		internal static void ProcessDestroys()
		{
			for (int i = 0; i < s_TimedDestroy.Count; i++)
			{
				if (s_TimedDestroy[i].Value <= Time.s_FrameTime + 1e-9)
				{
					s_PendingDestroy.Add(s_TimedDestroy[i].Key);
					s_TimedDestroy.RemoveAt(i);
					i--;
				}
			}
			while (s_PendingDestroy.Count > 0)
			{
				Object[] list = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			Compact();
		}

		internal static void Compact()
		{
			s_Scene.RemoveAll(g => g.m_Destroyed);
			s_Live.RemoveAll(c => c.IsDead);
			s_Scriptables.RemoveAll(s => s.m_Destroyed);
			s_PendingStart.RemoveAll(c => c.IsDead);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed || obj.m_Dying) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.m_Dying = true;
				if (!go.m_IsAsset)
				{
					if (go.activeInHierarchy) DisableTree(go);
					DestroyMessages(go);
				}
				MarkDestroyed(go);
				Transform t = go.transform;
				if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				// Destroying a Transform is silently ignored here; Unity refuses it and logs an
				// error.
				if (c is Transform) return;
				c.m_Dying = true;
				if (c.m_OnEnabled)
				{
					c.m_OnEnabled = false;
					Messages.Call(c, M(c).OnDisable, null);
				}
				if (c.m_Awoken) Messages.Call(c, M(c).OnDestroy, null);
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
				Coroutines.StopHost(c);
				return;
			}
			obj.m_Dying = true;
			if (obj is ScriptableObject)
			{
				Messages.TypeMessages tm = Messages.Of(obj.GetType());
				Messages.Call(obj, tm.OnDisable, null);
				Messages.Call(obj, tm.OnDestroy, null);
			}
			obj.m_Destroyed = true;
		}

		static void DisableTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!c.m_OnEnabled) continue;
				c.m_OnEnabled = false;
				Messages.Call(c, M(c).OnDisable, null);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf) DisableTree(child.m_GameObject);
		}

		static void DestroyMessages(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c.m_Awoken && !c.m_Destroyed) Messages.Call(c, M(c).OnDestroy, null);
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyMessages(child.m_GameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
				Coroutines.StopHost(c);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				MarkDestroyed(child.m_GameObject);
		}

		// ---- scene changes and reset ----

		// LoadLevel: every root object not kept by DontDestroyOnLoad goes, with its messages.
		internal static void DestroySceneObjects()
		{
			foreach (GameObject go in new List<GameObject>(SceneObjects()))
				if (go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			Compact();
		}

		// For tests: everything goes, without messages.
		internal static void Clear()
		{
			foreach (GameObject go in s_Scene)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			foreach (ScriptableObject so in s_Scriptables) so.m_Destroyed = true;
			s_Scene.Clear();
			s_Live.Clear();
			s_Scriptables.Clear();
			s_PendingStart.Clear();
			s_PendingDestroy.Clear();
			s_TimedDestroy.Clear();
			BuildingAsset = 0;
			DeferAwake = 0;
		}
	}
}
