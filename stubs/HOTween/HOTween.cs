// Stand-in for HOTween (Holoville's tween engine): a tween moves the named property of its target
// along a Vector3 path over its duration (a curved path passes through every point) and then calls
// OnStepComplete. A small working replacement, not HOTween; eases other than Linear run linear.
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear = 3 }
	public enum PathType { Curved }

	public class Tweener
	{
		internal object m_Target;
		internal float m_Duration, m_Elapsed;
		internal TweenParms m_Parms;
	}

	public class TweenParms
	{
		internal readonly List<(string name, ABSTweenPlugin plugin)> m_Props = new List<(string, ABSTweenPlugin)>();
		internal TweenDelegate.TweenCallback m_OnStepComplete;
		public TweenParms Prop(string p_propName, ABSTweenPlugin p_plugin) { m_Props.Add((p_propName, p_plugin)); return this; }
		public TweenParms Ease(EaseType p_easeType) { return this; }
		public TweenParms OnStepComplete(TweenDelegate.TweenCallback p_function) { m_OnStepComplete = p_function; return this; }
	}

	public class HOTween : MonoBehaviour
	{
		static readonly List<Tweener> s_Tweens = new List<Tweener>();
		static HOTween s_Runner;

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			if (!s_Runner)
			{
				s_Tweens.Clear();
				var go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<HOTween>();
			}
			var t = new Tweener { m_Target = p_target, m_Duration = p_duration, m_Parms = p_parms };
			s_Tweens.Add(t);
			return t;
		}

		void Update()
		{
			foreach (Tweener t in s_Tweens.ToArray())
			{
				if (t.m_Target is Object o && !o) { s_Tweens.Remove(t); continue; }
				t.m_Elapsed += Time.deltaTime;
				float f = t.m_Duration > 0 ? Mathf.Clamp01(t.m_Elapsed / t.m_Duration) : 1;
				foreach (var prop in t.m_Parms.m_Props)
					t.m_Target.GetType().GetProperty(prop.name, BindingFlags.Instance | BindingFlags.Public)
						.SetValue(t.m_Target, ((PlugVector3Path)prop.plugin).Evaluate(f));
				if (f < 1) continue;
				s_Tweens.Remove(t);
				t.m_Parms.m_OnStepComplete?.Invoke();
			}
		}
	}
}

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin { }
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path : ABSTweenPlugin
	{
		readonly Vector3[] m_Path;
		public PlugVector3Path(Vector3[] p_path, PathType p_type) { m_Path = p_path; }

		/// <summary>The point at t (0 to 1) along the path; Curved is a Catmull-Rom spline through the points.</summary>
		internal Vector3 Evaluate(float t)
		{
			int segments = m_Path.Length - 1;
			if (segments < 1) return m_Path[0];
			int i = Mathf.CeilToInt(t * segments) - 1;
			if (i < 0) i = 0;
			float u = t * segments - i;
			Vector3 p1 = m_Path[i], p2 = m_Path[i + 1];
			Vector3 p0 = i > 0 ? m_Path[i - 1] : p1, p3 = i + 2 < m_Path.Length ? m_Path[i + 2] : p2;
			return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
		}
	}
}
