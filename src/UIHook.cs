/*
 * Every frame, also in edit mode, reads one value and writes a linear function of it into one
 * property of this object. The value comes from hookTo's local position or scale, hookTo's UIPanel
 * clip size, or the screen size. The result is value times multiplier plus offset. It goes to a
 * local position or scale axis, this UIPanel's clip width or height, or the height of this
 * UISlider and its BoxCollider. Component lookups are cached in fields.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIHook : MonoBehaviour
{
	public enum Param{LocalPosX,LocalPosY,LocalPosZ,LocalScaleX,LocalScaleY,LocalScaleZ,
		PanelW,PanelH,ScreenW,ScreenH,
		UISliderH
	}
	public Transform hookTo;
	public Param hookToParam;
	public Param localParamToChange;
	public float offset;
	/// <summary>
	/// Default 1, so with offset 0 the source value is copied unchanged.
	/// </summary>
	public float multiplier = 1;

	private UIPanel hookToPanel;
	private UIPanel thisPanel;
	private UISlider thisSlider;
	
	
	// Update is called once per frame
	private void Update ()
	{
		// Screen sizes need no source transform, so those two run even when hookTo is unset.
		if(hookTo != null || hookToParam == Param.ScreenW || hookToParam == Param.ScreenH){


			if(hookToPanel == null && hookTo != null)hookToPanel = hookTo.GetComponent<UIPanel>();
			if(thisPanel == null)thisPanel = GetComponent<UIPanel>();

			float valueGet = 0;

			// UISliderH has no case here, so as a source it leaves valueGet at 0 and the result is
			// just offset.
			switch (hookToParam) 
			{
				case Param.LocalPosX:valueGet = hookTo.localPosition.x;break;
				case Param.LocalPosY:valueGet = hookTo.localPosition.y;break;
				case Param.LocalPosZ:valueGet = hookTo.localPosition.z;break;
				case Param.LocalScaleX:valueGet = hookTo.localScale.x;break;
				case Param.LocalScaleY:valueGet = hookTo.localScale.y;break;
				case Param.LocalScaleZ:valueGet = hookTo.localScale.z;break;
				case Param.PanelW:valueGet = hookToPanel.clipRange[2];break;
				case Param.PanelH:valueGet = hookToPanel.clipRange[3];break;
				case Param.ScreenW:valueGet = Screen.width;break;
				case Param.ScreenH:valueGet = Screen.height;break;
			}

			// Example: source 200, multiplier 0.5, offset 10 gives 200*0.5+10 = 110.
			float valueToChange = valueGet*multiplier+offset;

			Vector3 localPos = transform.localPosition;
			Vector3 localScale = transform.localScale;
			Vector4 clipRange = thisPanel != null ? thisPanel.clipRange : Vector4.zero;

			switch (localParamToChange) 
			{
				case Param.LocalPosX:
					localPos.x = valueToChange;
					transform.localPosition = localPos;
					break;
				case Param.LocalPosY:
					localPos.y = valueToChange;
					transform.localPosition = localPos;
					break;
				case Param.LocalPosZ:
					localPos.z = valueToChange;
					transform.localPosition = localPos;
					break;
				case Param.LocalScaleX:
					localScale.x = valueToChange;
					transform.localScale = localScale;
					break;
				case Param.LocalScaleY:
					localScale.y = valueToChange;
					transform.localScale = localScale;
					break;
				case Param.LocalScaleZ:
					localScale.z = valueToChange;
					transform.localScale = localScale;
					break;
				case Param.PanelW:
					// Truncated toward zero and kept at least 1: 0.7 becomes 0 and then 1, and -5
					// becomes 1.
					clipRange[2] = Mathf.Max(1,(int)valueToChange);
					thisPanel.clipRange = clipRange;
					break;
				case Param.PanelH:
					clipRange[3] = Mathf.Max(1,(int)valueToChange);
					thisPanel.clipRange = clipRange;
					break;
				case Param.UISliderH:
					if(thisSlider == null)thisSlider = GetComponent<UISlider>();
					BoxCollider bc = collider as BoxCollider;
					thisSlider.fullSize = new Vector2(thisSlider.fullSize.x,valueToChange);
					bc.size = new Vector3(bc.size.x,valueToChange,bc.size.z);
					// A center at half the height makes the collider span from 0 up to the height
					// along local y.
					bc.center = new Vector3(bc.center.x,valueToChange/2,bc.center.z);
					break;
			}
		}
	}
}
