// Stand-in for Unity's Animator, Animation and AnimationState, written from the scripts' calls: they hold parameters, states and speeds; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;

		internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal readonly HashSet<string> triggers = new HashSet<string>();
		internal string stateName;

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		public void Play(string stateName)
		{
			this.stateName = stateName;
		}
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal bool playing;

		// The state of the clip with that name, made on first use: the clips themselves are art that is not here.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state)) {
					state = new AnimationState();
					states[name] = state;
				}
				return state;
			}
		}

		public bool Play()
		{
			playing = true;
			return true;
		}
	}
}
