/*
 * Rotates this object with single-finger drags whose touch ray hits a collider tagged "Body", and
 * a double tap resets its rotation. Drag deltas are scaled against the screen's shorter side, so a
 * drag across the same fraction of the screen turns the object by the same amount at any
 * resolution.
 */
using UnityEngine;
public class TouchRotate : MonoBehaviour 
{

	[HideInInspector]
    public bool DisableRotation;
	
	Ray ray;
    RaycastHit hit;

	float Scale;

    void Start () 
	{
		
    }
    void Update () 
	{
		float dimensions = Mathf.Min (Screen.width, Screen.height);
		// Example: with a 1536-pixel short side, Scale is 0.5, which halves pixel deltas to match
		// a 768-pixel screen.
		Scale = 768.0f/dimensions;
		if(Input.touchCount == 1 && DisableRotation==false)
		{
			ray = Camera.main.ScreenPointToRay(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0));
		    if (Physics.Raycast(ray,out hit,1000))
			{
		        Debug.Log("Hit: " + hit.transform.name);		       
		        if(hit.transform.tag == "Body")
				{
					Touch T = Input.GetTouch(0);
					if(T.phase == TouchPhase.Moved)
					{
						float x = -T.deltaPosition.x * Scale;
						float y = T.deltaPosition.y * Scale;
						float speedX = x * Time.deltaTime * 5 ;
		        		float speedY = y * Time.deltaTime * 7 ;
						
		        		Debug.Log("Spin X: " + speedX + "Spin Y: " + speedY);
						
		        		gameObject.transform.Rotate(0,speedX,0,Space.World);
		        		gameObject.transform.Rotate(0, 0, speedY);
					}
					else if(T.tapCount >= 2)
					{
						gameObject.transform.localEulerAngles = new Vector3(0,0,0);
					}
				}
		    }	
		}
    }
}
