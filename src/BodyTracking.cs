/*
 * Slides bodies into place under a new parent: AssignBody reparents them, zeroes their rotation
 * and starts the move, then Update lerps them to the parent's origin.
 */
using UnityEngine;

public class BodyTracking : MonoBehaviour {

	bool NewBody;
	float ElapsedTime;
	float MoveTime;
	Vector3 StartPos;
	Vector3 StartRot;
	Vector3 EndVect;
	GameObject EndPos;
	GameObject[] BodyObjs;
	// Use this for initialization
	void Start () {
		MoveTime       = 0.5f;
		EndVect        = new Vector3(0f, 0f, 0f);   
	}
	
	// Update is called once per frame
	void Update () {
		if(NewBody) 
		{
			// ElapsedTime is the lerp fraction; with MoveTime 0.5, a 0.1 s frame adds 0.2, so the
			// move ends after about 0.5 s.
			ElapsedTime+=Time.deltaTime /MoveTime;
			
			foreach(GameObject b in BodyObjs)
				b.transform.localPosition = Vector3.Lerp(StartPos, EndVect, ElapsedTime);  
		}
		
		if(ElapsedTime >= 1) { NewBody = false; }
	}
	
	public void AssignBody(GameObject[] Bodies,GameObject PositionObj,bool RotateEnable)
	{
		foreach(GameObject b in Bodies)
		{
			b.transform.parent = PositionObj.transform;
			// Overwritten on each pass, so every body lerps from the last body's local position.
			StartPos = b.transform.localPosition;
			b.transform.localEulerAngles = EndVect;
			EndPos = PositionObj;
			
			//Set touch rotation script to specific body
			b.GetComponent<TouchRotate>().DisableRotation = !RotateEnable;
		}
		
		BodyObjs = Bodies;
		ElapsedTime = 0f;
		NewBody = true;
	}
}
