// A small working replacement for Holoville.HOTween: HOTween.To tweens one Vector3 property, advanced once a frame by the engine's loop.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { EaseOutQuart, EaseInQuad }

	public enum UpdateType { Update, TimeScaleIndependentUpdate }

	public class TweenParms
	{
		internal string property;
		internal Vector3 end;
		internal float delay, speed = 1f;
		internal EaseType ease;
		internal UpdateType update;

		/// <summary>
		/// Each call replaces the property and end value, so a tween drives one property; in
		/// HOTween chained Prop calls add properties.
		/// </summary>
		public TweenParms Prop(string name, Vector3 endValue) { property = name; end = endValue; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms UpdateType(UpdateType updateType) { update = updateType; return this; }
		public TweenParms TimeScale(float timeScale) { speed = timeScale; return this; }
	}

	public static class HOTween
	{
		static Runner runner;

		public static void To(object target, float duration, TweenParms parms)
		{
			if (!runner)
			{
				var keeper = new GameObject("HOTween");
				Object.DontDestroyOnLoad(keeper);
				runner = keeper.AddComponent<Runner>();
			}
			// Only a public property is looked up, while HOTween also tweens fields.
			runner.tweens.Add(new Tween { target = target, property = target.GetType().GetProperty(parms.property), duration = duration, parms = parms });
		}

		class Runner : MonoBehaviour
		{
			internal List<Tween> tweens = new List<Tween>();

			void Update() { tweens.RemoveAll(t => t.Advance()); }
		}

		class Tween
		{
			internal object target;
			internal PropertyInfo property;
			internal float duration, elapsed;
			internal TweenParms parms;
			Vector3 start;

			internal bool Advance()
			{
				var seconds = parms.update == UpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
				if (elapsed <= parms.delay) start = (Vector3)property.GetValue(target);
				elapsed += seconds * parms.speed;
				if (elapsed <= parms.delay) return false;
				var t = System.Math.Min(1f, (elapsed - parms.delay) / duration);
				var eased = parms.ease == EaseType.EaseOutQuart ? 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t) : t * t;
				property.SetValue(target, start + (parms.end - start) * eased);
				return t >= 1f;
			}
		}
	}
}
