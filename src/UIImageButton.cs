using UnityEngine;

/// <summary>
/// Swaps the target sprite on hover and press.
/// </summary>

[AddComponentMenu("NGUI/UI/Image Button")]
[ExecuteInEditMode]
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	// Use this for initialization
	void Start ()
	{
	}

	void OnHover (bool isOver)
	{
		if (target != null)
		{
			target.spriteName = isOver ? hoverSprite : normalSprite;
		}
	}

	/// <summary>
	/// Releasing sets the normal sprite, not the hover one, even while the pointer stays over the
	/// button.
	/// </summary>
	void OnPress (bool pressed)
	{
		if (target != null)
		{
			target.spriteName = pressed ? pressedSprite : normalSprite;
		}
	}
}
