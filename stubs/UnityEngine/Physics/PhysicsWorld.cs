// Stand-in for Unity's physics step (body integration and trigger events), written from the scripts' calls; the frame loop drives it.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class PhysicsWorld
	{
		// Collider pairs (instance ids, lower first) that overlapped at the last step.
		static HashSet<long> overlapping = new HashSet<long>();

		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
			{
				if (rb == null) continue;
				rb.Integrate(dt, Physics.gravity);
			}
			Triggers();
		}

		internal static void Reset()
		{
			overlapping.Clear();
			Physics.gravity = Physics.DefaultGravity;
		}

		// Enabled colliders with a shape on active objects in the mask, with their world shapes as they are now.
		internal static List<KeyValuePair<Collider, PhysicsShape>> LiveShapes(int layerMask)
		{
			List<KeyValuePair<Collider, PhysicsShape>> result = new List<KeyValuePair<Collider, PhysicsShape>>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				PhysicsShape shape = c.GetShape();
				if (shape != null) result.Add(new KeyValuePair<Collider, PhysicsShape>(c, shape));
			}
			return result;
		}

		static void Triggers()
		{
			List<KeyValuePair<Collider, PhysicsShape>> live = LiveShapes(~0);
			Rigidbody[] bodies = new Rigidbody[live.Count];
			int[] ids = new int[live.Count];
			for (int i = 0; i < live.Count; i++)
			{
				bodies[i] = live[i].Key.attachedRigidbody;
				ids[i] = live[i].Key.GetInstanceID();
			}
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					if (bodies[i] == null && bodies[j] == null) continue;
					if (ReferenceEquals(bodies[i], bodies[j])) continue;
					if (!live[i].Key.isTrigger && !live[j].Key.isTrigger) continue;
					if (!PhysicsShape.Overlap(live[i].Value, live[j].Value)) continue;
					long key = ids[i] < ids[j] ? ((long)ids[i] << 32) | (uint)ids[j] : ((long)ids[j] << 32) | (uint)ids[i];
					now.Add(key);
					if (!overlapping.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(live[i].Key, live[j].Key));
				}
			}
			overlapping = now;
			foreach (KeyValuePair<Collider, Collider> pair in entered)
			{
				Send(pair.Key, pair.Value);
				Send(pair.Value, pair.Key);
			}
		}

		// To the collider's object, and to its body's object when that is another one.
		static void Send(Collider self, Collider other)
		{
			if (self == null || other == null) return;
			GameObject go = self.gameObject;
			Rigidbody rb = self.attachedRigidbody;
			go.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
