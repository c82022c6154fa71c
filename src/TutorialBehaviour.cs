/*
 * Walks the user through tutorial windows 0 to 4 of the array, driven by completion events from
 * the anatomy UI manager singleton. Update shows the window for the first unfinished step and
 * toggles it with whether the settings panel is open. Each event handler closes its window and
 * marks its step done, and it ignores repeats and steps reached out of order. Finishing the last
 * step stores a preference, so later launches outside the Windows editor deactivate the tutorial
 * at start.
 */
using UnityEngine;

public class TutorialBehaviour : MonoBehaviour {
	public GameObject[] _tutorialWindows;
	
	private bool _tutorOptionsDone = false;
	private bool _tutorTargetFeatureDone = false;
	private bool _tutorTargetImageDone = false;
	private bool _tutorChangeGender = false;
	private bool _tutorClickAnatomicalSystem = false;
	
	private float _timerTutShowMoreInfo;
	
	// Use this for initialization
	void Start () {
		// In the Windows editor the stored flag is neither read nor applied, and window 0 is not
		// opened here.
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
			if(PlayerPrefs.GetString("instructionDone") == "true")
			{
				gameObject.SetActiveRecursively(false);
			}
			else
			{
				_tutorialWindows[0].active=true;
			}
		}
		
		AnatomyUIManagerBehaviour.Instance.TutorialClickOptionsDone +=OptionsTutorialDone;
		AnatomyUIManagerBehaviour.Instance.TutorialTargetImageDone+=TargetImageTutorialDone;
		AnatomyUIManagerBehaviour.Instance.TutorialTargetFeatureDone +=TargetFeatureTutorialDone;   
		AnatomyUIManagerBehaviour.Instance.TutorialChangeGenderDone +=ChangeGenderTutorialDone;
		AnatomyUIManagerBehaviour.Instance.TutorViewAnatomySystem +=TutorViewAnatomySystem;  
		
		_timerTutShowMoreInfo = 0.8f;
	}
	
	// Update is called once per frame
	void Update () {
		if(!_tutorTargetFeatureDone)
		{
			// The feature step's window waits 0.8 seconds after start, then is shown only while
			// the settings panel is open.
			_timerTutShowMoreInfo -= Time.deltaTime;
			if(_timerTutShowMoreInfo <= 0)
			{		
				if(AnatomyUIManagerBehaviour.Instance.settingIsOpen)
				{
					_tutorialWindows[1].active=true;
				}else
				{
					_tutorialWindows[1].active=false;
				}
			}
		}else if(!_tutorTargetImageDone)
		{
			_tutorialWindows[2].active=true;
		}else if(!_tutorChangeGender)
		{
			if(AnatomyUIManagerBehaviour.Instance.settingIsOpen)
			{
				_tutorialWindows[3].active=true;
			}else
			{
				_tutorialWindows[3].active=false;
			}
		}
		else if(!_tutorClickAnatomicalSystem)
		{
			if(AnatomyUIManagerBehaviour.Instance.settingIsOpen)
			{	
				// Unlike the other steps, window 4 is shown only while settings are closed.
				_tutorialWindows[4].active=false;
			}else
			{
				_tutorialWindows[4].active=true;
			}
		}
	}
	
	private void OptionsTutorialDone()
	{
		if(_tutorOptionsDone)
			return;
		
		_tutorialWindows[0].active=false;
		_tutorOptionsDone = true;
	}
	
	private void TargetFeatureTutorialDone()
	{
		if(_tutorTargetFeatureDone)
			return;
		
		_tutorialWindows[1].active=false;
		_tutorTargetFeatureDone = true;
	}
	
	private void TargetImageTutorialDone()
	{
		if(_tutorTargetImageDone)
			return;
		
		// Finishing the target image step also closes windows 0 and 1 and marks their steps done,
		// so those earlier steps can be skipped.
		_tutorialWindows[0].active=false;
		_tutorialWindows[1].active=false;
		_tutorialWindows[2].active=false;
		
		_tutorTargetImageDone = true;
		_tutorTargetFeatureDone=true;
		_tutorOptionsDone=true;
	}
	
	private void ChangeGenderTutorialDone()
	{
		if(_tutorChangeGender || !_tutorTargetImageDone)
			return;
		
		_tutorialWindows[3].active=false;
		_tutorChangeGender = true;
	}
	
	private void TutorViewAnatomySystem()
	{
		if(!_tutorChangeGender)
			return;
		
		_tutorialWindows[4].active=false;
		_tutorClickAnatomicalSystem = true;
		FinishTutorialStep();
	}
	
	private void FinishTutorialStep()
	{
		PlayerPrefs.SetString("instructionDone","true");
	}
}
