/*
 * Plays a start-up sequence that switches on one ToggleButtons entry every FunctionDelay seconds,
 * setting the slider named OpacitySlider to 0.3 and checking the others, with a sound each step,
 * and reports to UIManager whether it is still running. OnEnable decides whether to replay:
 * OnDisable stores the disable time, and on re-enable a long enough or a very short absence resets
 * every entry and restarts.
 */
using System;
using UnityEngine;

public class StartAnimation : MonoBehaviour 
{	
	public float FunctionDelay = 0.0f;
	public float RestartDelay;
	public float DebounceTime;
	public GameObject[] ToggleButtons;
	public AnatomyUIManagerBehaviour UIManager;
	
	
	private int FuncCount = 0;
	private bool Finished = false;
	private float ElapsedTime;
	private DateTime LostTrack;
	private DateTime CurrentTime;
	
	// Use this for initialization
	void Start () 
	{
		LostTrack = System.DateTime.Now.AddMinutes( RestartDelay );
	}
	
	void OnEnable()
	{
		CurrentTime = System.DateTime.Now;
		
		TimeSpan diff = CurrentTime.Subtract( LostTrack );
		
		Debug.Log ("LostTrack: " + LostTrack);
		Debug.Log ("Timespan total minutes: " + diff.TotalMinutes);
			
		// Example with RestartDelay 5 and DebounceTime 2: away 1 second or 6 minutes replays, away
		// 30 seconds stays finished. On the first enable LostTrack is still its default, so the
		// gap is huge and the sequence plays.
		if (diff.TotalMinutes >= RestartDelay || diff.TotalSeconds <= DebounceTime )
		{
			
			Debug.Log ("FunCount set to 0");
			FuncCount = 0;
			Debug.Log ("Elapsed Time set to 0");
			ElapsedTime = 0;
			Debug.Log ("Reset Animation"); 
			ResetAnimation();
			Debug.Log ("Finished false");
			Finished = false;
		}
		else
		{
			Finished = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		ElapsedTime += Time.deltaTime;
		
		// Function timer
		if ( Finished == false && ElapsedTime >= FunctionDelay )
		{
			Debug.Log ("Startup number: " + FuncCount);
			if ( ToggleButtons[FuncCount].name == "OpacitySlider")
			{
				ToggleButtons[FuncCount].GetComponent<UISlider>().sliderValue = 0.3f;
			}
			else
			{
				ToggleButtons[FuncCount].GetComponent<UICheckbox>().isChecked = true;
			}
			audio.Play();
			FuncCount++;
			ElapsedTime = 0;
		}
		
		// Checked in the same frame as the increment, so the index at 275 never passes the last
		// entry.
		if ( FuncCount >= ToggleButtons.Length )
		{
			Finished = true;
		}
		
		UIManager.StartAnimationRunning = !Finished;
	}
	
	void OnDisable()
	{
		LostTrack = System.DateTime.Now;
	}
	
	void ResetAnimation()
	{
		int i = 0;
		Debug.Log (" int reset count");
		do
		{
			Debug.Log ("Do loop Count: " + i);
			if ( ToggleButtons[i].name == "OpacitySlider")
			{
				ToggleButtons[i].GetComponent<UISlider>().sliderValue = 0.1f;
			}
			else
			{
				ToggleButtons[i].GetComponent<UICheckbox>().isChecked = false;
			}
			i++;
		}
		while ( i < ToggleButtons.Length );
	}
}
