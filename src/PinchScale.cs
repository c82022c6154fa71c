using UnityEngine;

/// <summary>
/// Applies scaling from a 2 finger pinch gesture to this gameObject
/// </summary>
public class PinchScale : MonoBehaviour
{
	public float zoomModifier;							// Divides the 2 finger delta distance by this value
	public float ScaleMin;								// Min Scale for the gameobject
	public float ScaleMax;								// Max Scale for the gameobject			
	
	private Vector3 ObjScale;
	private Vector3 OrigScale;							// Original gameobject scale

	void Start()
	{
		OrigScale = gameObject.transform.localScale;	// Store the original scale
	}
	
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
		//normalize the resolution
		float ResolutionCorrect = Mathf.Min(Screen.width, Screen.height);
		// Normalises to a 768-pixel shorter screen side: a 768 side gives 1.0 and a 384 side gives
		// 2.0. The factor multiplies zoomModifier in the divisor below.
		float scalefactor = (768.0f)/(ResolutionCorrect);

        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
			
	
            // Find the position in the previous frame of each touch.
            if (touchZero.phase == TouchPhase.Moved || touchOne.phase == TouchPhase.Moved)
            {
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                // This is positive when the fingers move closer. Subtracting it below then shrinks
                // the object, and spreading the fingers grows it.
                float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

				// The same amount on all three axes keeps the proportions. Multiplying by
				// Time.deltaTime ties each step to frame time.
				ObjScale = new Vector3((deltaMagnitudeDiff/(zoomModifier*scalefactor) * Time.deltaTime), (deltaMagnitudeDiff/(zoomModifier*scalefactor) * Time.deltaTime), (deltaMagnitudeDiff/(zoomModifier*scalefactor) * Time.deltaTime));
				
				gameObject.transform.localScale -= ObjScale;

                
                // Only x is tested, which relies on the scale staying uniform. Both clamps write a
                // uniform scale back.
                if (gameObject.transform.localScale.x < ScaleMin)
                {
                    gameObject.transform.localScale = new Vector3(ScaleMin, ScaleMin, ScaleMin);
                }
                if (gameObject.transform.localScale.x > ScaleMax)
                {
                    gameObject.transform.localScale = new Vector3(ScaleMax, ScaleMax, ScaleMax);
                }
				
				Debug.Log("Scale x " + ObjScale.x);
				Debug.Log("GO Scale x " + gameObject.transform.localScale.x);
				
            }
        }
		
		if(Input.touchCount ==1)
		{
			Touch touchZero = Input.GetTouch(0);
			
			// The tap count includes the current tap. A double tap restores the scale captured in
			// Start.
			if(touchZero.tapCount >= 2)
			{
				gameObject.transform.localScale = OrigScale;	// reset scale if double tapped
			}
		}
    }

    void OnDisable()
    {
    }
}
