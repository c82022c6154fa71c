using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Tweens a named float field of an object (private fields too) to an end value, stepped each frame
/// by the Update of a hidden UTween object. A new tween of the same field replaces the running one.
/// </summary>
public class UTween : MonoBehaviour
{
	private class Tween
	{
		public object target;
		public FieldInfo field;
		public float start, change, duration, elapsed;
		public Transition transition;
	}

	private static UTween s_Instance;
	private List<Tween> m_Tweens = new List<Tween>();

	public static void To<T> ( object _target, float _duration, string _fieldName, T _endValue, Transition _transition )
	{
		if (s_Instance == null)
		{
			s_Instance = new GameObject("UTween").AddComponent<UTween>();
		}
		FieldInfo field = _target.GetType().GetField(_fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		s_Instance.m_Tweens.RemoveAll(t => t.target == _target && t.field == field);

		Tween tween = new Tween();
		tween.target = _target;
		tween.field = field;
		tween.start = System.Convert.ToSingle(field.GetValue(_target));
		tween.change = System.Convert.ToSingle(_endValue) - tween.start;
		tween.duration = _duration;
		tween.transition = _transition;
		s_Instance.m_Tweens.Add(tween);
	}

	void Update ()
	{
		foreach (Tween t in m_Tweens.ToArray())
		{
			t.elapsed += Time.deltaTime;
			if (t.elapsed >= t.duration)
			{
				t.field.SetValue(t.target, t.start + t.change);
				m_Tweens.Remove(t);
			}
			else
			{
				t.field.SetValue(t.target, t.transition(t.elapsed, t.start, t.change, t.duration));
			}
		}
	}
}
