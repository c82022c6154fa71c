using UnityEngine;

/// <summary>
/// Fades the NGUI widgets under this object away when the UI manager's fade-in effect starts, and
/// brings them back with its fade-out effect.
/// </summary>
public class UIFadeEffectBehaviour : MonoBehaviour
{
	public float m_FadeTime = 0.5f;

	private float m_Alpha = 1f;

	void Start ()
	{
		AnatomyUIManagerBehaviour.Instance.UIFadeInEffectAction += FadeIn;
		AnatomyUIManagerBehaviour.Instance.UIFadeOutEffectAction += FadeOut;
	}

	void Update ()
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
		{
			Color c = w.color;
			c.a = m_Alpha;
			w.color = c;
		}
	}

	private void FadeIn ()
	{
		UTween.To<float>(this, m_FadeTime, "m_Alpha", 0f, new Transition(Cubic.easeIn));
	}

	private void FadeOut ()
	{
		UTween.To<float>(this, m_FadeTime, "m_Alpha", 1f, new Transition(Cubic.easeOut));
	}
}
