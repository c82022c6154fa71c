using UnityEngine;

public class CameraFocusMode : MonoBehaviour {
	
	bool Touched;
	public bool EnableTouchFocus = true;
	// Use this for initialization
	void Start () {

        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
	}
	
	// Update is called once per frame
	void Update () {
		//touch focus enabled
		if(EnableTouchFocus)
		{
			//if user touches screen trigger auto focus only once
			if(Input.touchCount == 1 && !Touched) 
			{ Touched = true; 
		    //Change Focus mode
			  CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
			}
			if(Input.touchCount == 0) { Touched = false; }
		}
	}
}
