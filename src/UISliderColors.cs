using UnityEngine;

/// <summary>
/// This script is responsible for changing the color of the UISprite as the slider's value changes.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UISlider))]
[AddComponentMenu("NGUI/Examples/Slider Colors")]
public class UISliderColors : MonoBehaviour
{
	/// <summary>
	/// Sprite that will have its color adjusted.
	/// </summary>

	public UISprite sprite;

	/// <summary>
	/// Colors representing the spectrum. Each color is a separate step on the spectrum.
	/// </summary>

	public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

	UISlider mSlider;

	void Start ()
	{
		mSlider = GetComponent<UISlider>();
		// Applies the colour once at start, so the sprite is tinted before the first frame.
		Update();
	}

	void Update ()
	{
		if (sprite == null || colors.Length == 0) return;

		float val = mSlider.sliderValue;
		// Scales the value so its integer part picks the segment: with 3 colours, 0.75 gives 1.5,
		// blending colours 1 and 2 halfway.
		val *= (colors.Length - 1);

		// Figure out the starting index and ending index
		int currentIndex = Mathf.FloorToInt(val);

		// Figure out the color
		Color c = colors[0];

		if (currentIndex >= 0)
		{
			if (currentIndex + 1 < colors.Length)
			{
				float localVal = (val - currentIndex);
				c = Color.Lerp(colors[currentIndex], colors[currentIndex + 1], localVal);
			}
			else if (currentIndex < colors.Length)
			{
				c = colors[currentIndex];
			}
			else
			{
				c = colors[colors.Length - 1];
			}
		}

		// Keeps the sprite's own alpha, so only its hue follows the slider.
		c.a = sprite.color.a;
		sprite.color = c;
	}
}
