// Stand-in for the GoKitLite tween kit (Prime31.GoKitLite): tweens of a transform's local position,
// local rotation (absolute or relative Euler angles) and scale, each with a duration, a delay and an
// easing, moved frame by frame by a component made on first use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31.GoKitLite
{
	public class GoKitLite : MonoBehaviour
	{
		static GoKitLite _instance;
		readonly List<Tween> tweens = new List<Tween>();

		public static GoKitLite instance
		{
			get
			{
				if (!_instance)
					_instance = new GameObject("GoKitLite").AddComponent<GoKitLite>();
				return _instance;
			}
		}

		public class Tween
		{
			internal Transform target;
			internal Vector3 from, to;
			internal Action<Transform, Vector3> apply;
			internal float duration, delay, elapsed;
			internal Func<float, float> easing;
			internal Action<Transform> onComplete;

			public Tween setCompletionHandler(Action<Transform> handler)
			{
				onComplete = handler;
				return this;
			}

			internal void Finish()
			{
				apply(target, to);
				if (onComplete != null) onComplete(target);
			}
		}

		Tween Add(Transform t, Vector3 from, Vector3 to, Action<Transform, Vector3> apply, float duration, float delay, Func<float, float> easing)
		{
			Tween tween = new Tween { target = t, from = from, to = to, apply = apply, duration = duration, delay = delay, easing = easing ?? GoKitLiteEasing.Linear.EaseNone };
			tweens.Add(tween);
			return tween;
		}

		public Tween localPositionTo(Transform t, float duration, Vector3 target, float delay = 0, Func<float, float> easing = null)
		{
			return Add(t, t.localPosition, target, (tr, v) => tr.localPosition = v, duration, delay, easing);
		}

		public Tween rotationTo(Transform t, float duration, Vector3 target, float delay = 0, Func<float, float> easing = null, bool isRelativeTween = false)
		{
			Vector3 from = t.localEulerAngles;
			return Add(t, from, isRelativeTween ? from + target : target, (tr, v) => tr.localEulerAngles = v, duration, delay, easing);
		}

		public Tween scaleTo(Transform t, float duration, Vector3 target, float delay = 0, Func<float, float> easing = null)
		{
			return Add(t, t.localScale, target, (tr, v) => tr.localScale = v, duration, delay, easing);
		}

		/// <summary>Drops every tween; with bringToCompletion each first jumps to its end and completes.</summary>
		public void stopAllTweens(bool bringToCompletion)
		{
			Tween[] stopped = tweens.ToArray();
			tweens.Clear();
			if (bringToCompletion)
				foreach (Tween tween in stopped) tween.Finish();
		}

		void Update()
		{
			foreach (Tween tween in tweens.ToArray())
			{
				tween.elapsed += Time.deltaTime;
				float t = (tween.elapsed - tween.delay) / tween.duration;
				if (t < 0) continue;
				if (t < 1)
				{
					tween.apply(tween.target, Vector3.Lerp(tween.from, tween.to, tween.easing(t)));
					continue;
				}
				tweens.Remove(tween);
				tween.Finish();
			}
		}
	}

	/// <summary>Easings map the elapsed share of a tween (0 to 1) to the share of the way moved.</summary>
	public static class GoKitLiteEasing
	{
		const float BACK = 1.70158f;

		public static class Linear
		{
			public static readonly Func<float, float> EaseNone = t => t;
		}

		public static class Back
		{
			public static readonly Func<float, float> EaseIn = t => t * t * ((BACK + 1) * t - BACK);
			public static readonly Func<float, float> EaseOut = t => 1 - EaseIn(1 - t);
		}
	}
}
