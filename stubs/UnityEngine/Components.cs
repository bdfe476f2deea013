// Stand-in for Unity's built-in components and physics queries (UnityEngine: Rigidbody, Collider,
// BoxCollider, Collision, Physics, RaycastHit, LayerMask, Camera, Animation, ParticleSystem, GUISkin):
// only the members that are called. There is no physical response; Engine reports new overlaps.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		/// <summary>The world box around the rotated collider; empty at the origin while inactive.</summary>
		public Bounds bounds
		{
			get
			{
				if (!gameObject.activeInHierarchy) return new Bounds(Vector3.zero, Vector3.zero);
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				foreach (Vector3 p in Corners())
				{
					min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
					max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
				}
				return new Bounds((min + max) / 2, max - min);
			}
		}

		IEnumerable<Vector3> Corners()
		{
			for (int i = 0; i < 8; i++)
			{
				Vector3 half = new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z) / 2;
				yield return transform.position + transform.rotation * half;
			}
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int v) { LayerMask m; m.value = v; return m; }
	}

	public static class Physics
	{
		/// <summary>The nearest active box collider on the layer mask within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (GameObject g in Engine.objects)
			{
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (!box || !g.activeInHierarchy || (layerMask & 1 << g.layer) == 0) continue;
				Bounds b = box.bounds;
				float near = 0, far = maxDistance;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
				float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (System.Math.Abs(dir[i]) < 1e-8f)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) far = -1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near <= far && near < hit.distance) hit.distance = near;
			}
			return hit.distance <= maxDistance;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	/// <summary>Named states, made on first use; one plays at a time.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationState this[string state]
		{
			get
			{
				if (!states.ContainsKey(state)) states[state] = new AnimationState();
				return states[state];
			}
		}
		public void Play(string state) { playing = state; }
		public void Stop() { playing = null; }
		public bool IsPlaying(string state) { return playing == state; }
	}

	public class ParticleSystem : Component
	{
		public bool loop;
		public void Play() { }
	}

	public class GUISkin : Object { }
}
