// Replacement for DOTween (DG.Tweening): the tweens, sequences and settings that the game calls,
// played from the engine stand-in's game time.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, InQuad }

	public enum LoopType { Restart, Yoyo }

	public enum LogBehaviour { ErrorsOnly }

	public abstract class Tween
	{
		internal float duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		/// <summary>
		/// Starts as Linear here; DOTween's default ease is OutQuad, so a tween without SetEase
		/// moves differently.
		/// </summary>
		internal Ease ease;
		internal bool relative, begun, complete;
		internal Action onComplete;

		// Tweens play as soon as they are made, as DOTween's do.
		protected Tween() => DOTween.tweens.Add(this);

		/// <summary>
		/// Gives one loop's length; DOTween's Duration() counts all loops unless includeLoops is
		/// false.
		/// </summary>
		public float Duration() => duration;

		internal float Span => loops < 0 ? float.PositiveInfinity : duration * loops;

		// Shows the tween as it stands 'time' seconds after its start, loops included.
		internal void Goto(float time)
		{
			if (!begun)
				Begin();
			begun = true;
			float clamped = Math.Clamp(time, 0, Span);
			int loop = duration > 0 ? (int)(clamped / duration) : 0;
			if (loops > 0)
				loop = Math.Min(loop, loops - 1);
			float local = clamped - loop * duration;
			Render(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - local : local);
			if (time >= Span && !complete)
			{
				complete = true;
				onComplete?.Invoke();
			}
		}

		internal virtual void Begin()
		{
		}

		internal abstract void Render(float local);
	}

	public class Tweener : Tween
	{
		private readonly Func<Vector3> getter;
		private readonly Action<Vector3> setter;
		private readonly AxisConstraint axis;
		private readonly Vector3[] waypoints;
		private Vector3 start, end;
		private Path path;

		internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration, AxisConstraint axis = AxisConstraint.None, Vector3[] waypoints = null)
		{
			(this.getter, this.setter, this.end, this.duration, this.axis, this.waypoints) = (getter, setter, end, duration, axis, waypoints);
		}

		internal override void Begin()
		{
			start = getter();
			if (relative)
				end = start + end;
			if (waypoints != null)
				path = new Path(start, waypoints);
		}

		internal override void Render(float local)
		{
			float f = duration > 0 ? local / duration : 1;
			if (ease == Ease.InQuad)
				f *= f;
			Vector3 value = path != null ? path.Point(f) : start + (end - start) * f, now = getter();
			setter(axis == AxisConstraint.X ? new Vector3(value.x, now.y, now.z) : axis == AxisConstraint.Y ? new Vector3(now.x, value.y, now.z) : value);
		}
	}

	public class Sequence : Tween
	{
		private readonly List<(float at, Tween tween)> tweens = new List<(float, Tween)>();
		private readonly List<(float at, Action callback)> callbacks = new List<(float, Action)>();
		private float last, shown;

		public Sequence Append(Tween tween) => Insert(duration, tween);

		public Sequence Join(Tween tween) => Insert(last, tween);

		public Sequence Insert(float at, Tween tween)
		{
			DOTween.tweens.Remove(tween);
			tweens.Add((at, tween));
			last = at;
			duration = Math.Max(duration, at + tween.Span);
			return this;
		}

		public Sequence InsertCallback(float at, Action callback)
		{
			callbacks.Add((at, callback));
			last = at;
			duration = Math.Max(duration, at);
			return this;
		}

		internal override void Render(float local)
		{
			foreach (var (at, tween) in tweens.Where(t => local >= t.at || t.tween.begun))
				tween.Goto(local - at);
			foreach (var (at, callback) in callbacks.Where(c => c.at > shown && c.at <= local))
				callback();
			shown = local;
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		// Recycling, safe mode and log levels have nothing to set in this replacement.
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
		{
		}

		public static Sequence Sequence() => new Sequence();

		public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) => new Tweener(getter, setter, endValue, duration);

		internal static void Update(float deltaTime)
		{
			foreach (var tween in tweens.ToList())
			{
				tween.elapsed += deltaTime;
				tween.Goto(tween.elapsed);
				if (tween.complete)
					tweens.Remove(tween);
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) => DOTween.To(() => target.position, v => target.position = v, endValue, duration);

		public static Tweener DOMoveX(this Transform target, float endValue, float duration) => new Tweener(() => target.position, v => target.position = v, new Vector3(endValue, 0, 0), duration, AxisConstraint.X);

		public static Tweener DOMoveY(this Transform target, float endValue, float duration) => new Tweener(() => target.position, v => target.position = v, new Vector3(0, endValue, 0), duration, AxisConstraint.Y);

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) => DOTween.To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);

		public static Tweener DOScaleY(this Transform target, float endValue, float duration) => new Tweener(() => target.localScale, v => target.localScale = v, new Vector3(0, endValue, 0), duration, AxisConstraint.Y);

		// The path starts where the target stands.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode) => new Tweener(() => target.position, v => target.position = v, default, duration, AxisConstraint.None, path);
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T tween, Action action) where T : Tween => Set(tween, () => tween.onComplete = action);

		public static T SetEase<T>(this T tween, Ease ease) where T : Tween => Set(tween, () => tween.ease = ease);

		public static T SetRelative<T>(this T tween) where T : Tween => Set(tween, () => tween.relative = true);

		public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween => Set(tween, () => (tween.loops, tween.loopType) = (loops, loopType));

		private static T Set<T>(T tween, Action set)
		{
			set();
			return tween;
		}
	}
}

namespace DG.Tweening.Plugins
{
	public enum PathType { Linear }

	public enum PathMode { Full3D }
}

namespace DG.Tweening.Plugins.Options
{
	// Which axis a tween moves; the others stay as they stand each frame.
	public enum AxisConstraint { None, X, Y }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	// A linear path through its points, walked at an even speed.
	public class Path
	{
		private readonly Vector3[] points;

		public Path(Vector3 start, Vector3[] waypoints) => points = waypoints.Prepend(start).ToArray();

		public Vector3 Point(float f)
		{
			float left = f * Enumerable.Range(1, points.Length - 1).Sum(i => (points[i] - points[i - 1]).magnitude);
			for (int i = 1; i < points.Length; i++)
			{
				float length = (points[i] - points[i - 1]).magnitude;
				if (left <= length && length > 0)
					return points[i - 1] + (points[i] - points[i - 1]) * (left / length);
				left -= length;
			}
			return points[points.Length - 1];
		}
	}
}
