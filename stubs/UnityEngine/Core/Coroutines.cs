// Stand-in for Unity's coroutines and yield instructions, written from the scripts' calls.
// The first step runs inside StartCoroutine; later steps run in the frame loop's phase for what was yielded.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { None, Frame, Fixed, Seconds, EndOfFrame, Nested }

		internal readonly MonoBehaviour m_Host;
		internal readonly IEnumerator m_Routine;
		internal bool m_Dead;
		internal bool m_Finished;
		internal Wait m_Wait;
		internal int m_AfterFrame;
		internal long m_AfterPhase;
		internal double m_Until;
		internal Coroutine m_WaitFor;
		internal List<Coroutine> m_Waiters;

		internal Coroutine(MonoBehaviour host, IEnumerator routine)
		{
			m_Host = host;
			m_Routine = routine;
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_All = new List<Coroutine>();
		static long s_FixedPhase, s_EndPhase;

		internal static Coroutine Start(MonoBehaviour host, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (host.IsDead || !host.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + host.name + "' is inactive or destroyed");
				return null;
			}
			Coroutine c = new Coroutine(host, routine);
			s_All.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour host, IEnumerator routine)
		{
			foreach (Coroutine c in s_All)
				if (!c.m_Dead && c.m_Host == (object)host && c.m_Routine == routine) c.m_Dead = true;
		}

		internal static void StopHost(Component host)
		{
			foreach (Coroutine c in s_All)
				if (c.m_Host == (object)host) c.m_Dead = true;
		}

		internal static void StopHostedOn(GameObject go)
		{
			foreach (Coroutine c in s_All)
				if (c.m_Host.m_GameObject == (object)go) c.m_Dead = true;
		}

		// Runs the coroutine on to its next wait; a nested coroutine that has already ended is no wait.
		static void Advance(Coroutine c)
		{
			while (true)
			{
				if (c.m_Dead) return;
				if (c.m_Host.IsDead || !c.m_Host.m_GameObject.activeInHierarchy)
				{
					c.m_Dead = true;
					return;
				}
				bool more;
				try
				{
					more = c.m_Routine.MoveNext();
				}
				catch (Exception e)
				{
					c.m_Dead = true;
					Debug.LogException(e);
					return;
				}
				if (c.m_Dead) return;
				if (!more)
				{
					c.m_Dead = true;
					c.m_Finished = true;
					if (c.m_Waiters != null)
						foreach (Coroutine w in c.m_Waiters)
							if (w.m_Wait == Coroutine.Wait.Nested && w.m_WaitFor == c) Advance(w);
					return;
				}
				object y = c.m_Routine.Current;
				c.m_WaitFor = null;
				if (y is WaitForFixedUpdate)
				{
					c.m_Wait = Coroutine.Wait.Fixed;
					c.m_AfterPhase = s_FixedPhase;
				}
				else if (y is WaitForEndOfFrame)
				{
					c.m_Wait = Coroutine.Wait.EndOfFrame;
					c.m_AfterPhase = s_EndPhase;
				}
				else if (y is WaitForSeconds)
				{
					c.m_Wait = Coroutine.Wait.Seconds;
					c.m_AfterFrame = Time.s_FrameCount;
					c.m_Until = Time.s_FrameTime + ((WaitForSeconds)y).m_Seconds;
				}
				else if (y is Coroutine)
				{
					Coroutine n = (Coroutine)y;
					if (n.m_Finished) continue;
					c.m_Wait = Coroutine.Wait.Nested;
					c.m_WaitFor = n;
					if (n.m_Waiters == null) n.m_Waiters = new List<Coroutine>();
					n.m_Waiters.Add(c);
				}
				else
				{
					// null, 0, WWW and anything else: the next frame.
					c.m_Wait = Coroutine.Wait.Frame;
					// Unity would wait for a WWW download or an AsyncOperation to finish and would
					// run a yielded IEnumerator as a nested coroutine; here each of these just
					// resumes on the next frame.
					c.m_AfterFrame = Time.s_FrameCount;
				}
				return;
			}
		}

		static void RunPhase(Func<Coroutine, bool> due)
		{
			int n = s_All.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine c = s_All[i];
				if (!c.m_Dead && due(c)) Advance(c);
			}
			s_All.RemoveAll(c => c.m_Dead);
		}

		// After each physics step.
		internal static void RunFixed()
		{
			long phase = ++s_FixedPhase;
			RunPhase(c => c.m_Wait == Coroutine.Wait.Fixed && c.m_AfterPhase < phase);
		}

		// After Update: null/0, WaitForSeconds in scaled time.
		internal static void RunFrame()
		{
			int frame = Time.s_FrameCount;
			double now = Time.s_FrameTime + 1e-9;
			RunPhase(c => (c.m_Wait == Coroutine.Wait.Frame && c.m_AfterFrame < frame)
				|| (c.m_Wait == Coroutine.Wait.Seconds && c.m_AfterFrame < frame && c.m_Until <= now));
		}

		internal static void RunEndOfFrame()
		{
			long phase = ++s_EndPhase;
			RunPhase(c => c.m_Wait == Coroutine.Wait.EndOfFrame && c.m_AfterPhase < phase);
		}

		internal static void Reset()
		{
			foreach (Coroutine c in s_All) c.m_Dead = true;
			s_All.Clear();
			s_FixedPhase = 0;
			s_EndPhase = 0;
		}
	}
}
