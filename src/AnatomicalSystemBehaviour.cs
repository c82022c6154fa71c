using UnityEngine;

/// <summary>
/// Marks the object of one anatomical system of a body; shows or hides it with its children.
/// </summary>
public class AnatomicalSystemBehaviour : MonoBehaviour
{
	public enum EAnatomicalSystem
	{
		Integumentary,
		Muscular,
		Skeletal,
		Circulatory,
		Nervous,
		Gastrointestinal,
		Respiratory,
		Reproductive,
		Urinary,
		Lymphatic
	}

	public EAnatomicalSystem m_System;

	public void Show ()
	{
		gameObject.SetActiveRecursively(true);
	}

	public void Hide ()
	{
		gameObject.SetActiveRecursively(false);
	}
}
