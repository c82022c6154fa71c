// Stand-in for the NGUI widget library: the widgets, panels and events that the scripts use, written
// from their callers. A checkbox or slider sends its wired message (eventReceiver, functionName)
// when its value changes; a tap arrives as OnPress(true), OnPress(false) and OnClick.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}
public class UISprite : UIWidget { public string spriteName; }
public class UILabel : UIWidget { public string text; }
public class UITexture : UIWidget { }

public class UIDrawCall
{
	public enum Clipping { None, HardClip, AlphaClip, SoftClip }
}

public class UIAnchor
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 clipRange;
}

public class UIAtlas : MonoBehaviour { public UIAtlas replacement; }
public class UIFont : MonoBehaviour { public UIFont replacement; }

public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick () { isChecked = !isChecked; }
}

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public Vector2 fullSize = new Vector2(200f, 20f);
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			// This stub only clamps, stores and reports the value; NGUI's slider also resizes its
			// foreground widget.
			value = Mathf.Clamp(value, 0f, 1f);
			if (mValue == value) return;
			mValue = value;
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	/// <summary>
	/// This stub has only onClick; NGUI's listener also has onPress, onHover, onDrag and more.
	/// </summary>
	public VoidDelegate onClick;

	void OnClick () { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}
