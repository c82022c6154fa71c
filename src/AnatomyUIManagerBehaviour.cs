using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//_____________________________________________________________________________
public class AnatomyUIManagerBehaviour : MonoBehaviour, ITrackableEventHandler
{
	// statics
    public static AnatomyUIManagerBehaviour Instance;

	// inspector assigned vars
	public GameObject m_AnatomyUI;
	public GameObject m_OptionsUI;
	public GameObject m_HelpUI;
	public GameObject m_WatermarkUI;
	
	private UISprite m_HelpSprite;
	
	public UICheckbox m_SettingsMaleCheckBox;
	public UICheckbox m_SettingsFemaleCheckBox;
	public bool m_FadeEffectIsActiveUI { get; set; }
    private bool m_ShowAnatomyUI = true;
    private bool m_ShowSettingsUI;
    private bool m_SettingWasClicked;
    private bool m_CanSaveScreenshot;
    private bool m_CanFinishTutorial;
    private bool m_SettingsIsOpen;
    public bool settingIsOpen { get { return m_SettingsIsOpen;}}
	public string m_TestEMail           = "test@testmail.example";
	public string m_HomepageURL         = "http://www.vendor.example/products/4d-anatomy-viewer";
	
	public float m_HelpButtonTime       = 15f;
	
	// body bits
	public GameObject m_MaleBody;
	public GameObject m_FemaleBody;

    public int m_timeToFade;
    private AudioSource audioSource;
    public AudioClip audioClip;


	private float m_HelpButtonStartTime;
	
	private float m_FadeEffectCounter;
	private float m__SliderSettingTween;
	private float m_SavePhotoTimer;

    //image file path
    private string imagePath;

    // cached body parts
    private Dictionary<AnatomicalSystemBehaviour.EAnatomicalSystem, AnatomicalSystemBehaviour> m_MaleSystems   = new Dictionary<AnatomicalSystemBehaviour.EAnatomicalSystem, AnatomicalSystemBehaviour>();
    private Dictionary<AnatomicalSystemBehaviour.EAnatomicalSystem, AnatomicalSystemBehaviour> m_FemaleSystems = new Dictionary<AnatomicalSystemBehaviour.EAnatomicalSystem, AnatomicalSystemBehaviour>();
    private ESex m_ActiveSex = ESex.Female;

	//Target Image
	public Texture2D m_UseTargetTexture;
	private ImageTargetBehaviour m_ARImageTracker;
	private TrackableBehaviour   m_TrackableBehaviour;
	private TrackableBehaviour.Status m_CurrentTrackingStatus;
	
	private EUISet m_ActiveUI = EUISet.Anatomy;
	
	public GameObject m_btPrint;
	
	//lost track reset variables, reset after 30 seconds of lost track
	private float LostTrackElapsedTime;
	public float LostTrackResetTime = 30f;
	private bool  LostTrack;

    public event System.Action UIFadeInEffectAction;
    public event System.Action UIFadeOutEffectAction;

    //tutorial variables
    public event System.Action TutorialClickOptionsDone;
    public event System.Action TutorialTargetImageDone;
    public event System.Action TutorialTargetFeatureDone;
    public event System.Action TutorViewAnatomySystem;
    public event System.Action TutorialChangeGenderDone;

    [HideInInspector]
    public bool StartAnimationRunning;

    private bool SliderTouched;

    //_____________________________________________________________________________
    void Awake ()
    {
        Instance = this;
    }

    //_____________________________________________________________________________
	void Start ()
	{
        if (Application.platform == RuntimePlatform.Android)
            Destroy(m_btPrint.gameObject);

		m__SliderSettingTween = -32f;
        audioSource = GetComponent<AudioSource>();
		m_FadeEffectCounter   = m_timeToFade;
		m_HelpButtonStartTime = Time.timeSinceLevelLoad;
		
		if (m_HelpUI != null)
		{
			m_HelpSprite = m_HelpUI.GetComponentInChildren(typeof(UISprite)) as UISprite;
		}
		RecordCurrentVisibleUI();
		RecordCurrentVisibleSex();
		
		//Finds The Image Target
		m_TrackableBehaviour = FindObjectOfType(typeof(TrackableBehaviour)) as TrackableBehaviour;
		if (m_TrackableBehaviour)
		{
			m_TrackableBehaviour.RegisterTrackableEventHandler(this);
		}

		// no image target, off we go
		OnTrackingLost();
		
		// cache up the bodies
		Component[] bodySystems;
		if (m_MaleBody != null)
		{
			bodySystems = m_MaleBody.GetComponentsInChildren(typeof(AnatomicalSystemBehaviour), true);
			if (bodySystems != null)
			{
				foreach (Component c in bodySystems)
				{
					if (c is AnatomicalSystemBehaviour)
					{
						AnatomicalSystemBehaviour n = (AnatomicalSystemBehaviour)c;
						if (!m_MaleSystems.ContainsKey(n.m_System))
						{
							m_MaleSystems.Add(n.m_System, n);
						}
					}
				}
			}
		}
		
		if (m_FemaleBody != null)
		{
			bodySystems = m_FemaleBody.GetComponentsInChildren(typeof(AnatomicalSystemBehaviour), true);
			if (bodySystems != null)
			{
				foreach (Component c in bodySystems)
				{
					if (c is AnatomicalSystemBehaviour)
					{
						AnatomicalSystemBehaviour n = (AnatomicalSystemBehaviour)c;
						if (!m_FemaleSystems.ContainsKey(n.m_System))
						{
							m_FemaleSystems.Add(n.m_System, n);
						}
					}
				}
			}
		}
		
		// find target texture if we don't have one
		if (m_UseTargetTexture == null)
		{
			m_ARImageTracker = FindObjectOfType( typeof(ImageTargetBehaviour) ) as ImageTargetBehaviour;
			if (m_ARImageTracker != null && m_ARImageTracker.renderer != null && m_ARImageTracker.renderer.material != null)
			{
				m_UseTargetTexture = m_ARImageTracker.renderer.material.mainTexture as Texture2D;	
			}	
		}
	}
	
    private bool DisableHelpButton()
    {
        return false;
    }
	
	//_____________________________________________________________________________
	void Update ()
	{
        if (Input.touchCount == 0)
            SliderTouched = false;

		if (LostTrack)
		{
			LostTrackElapsedTime += Time.deltaTime;
			
			if (LostTrackElapsedTime >= LostTrackResetTime)
			{
				OnTrackingLost();
			}
		}
		else
		{
			LostTrackElapsedTime = 0.0f;
		}
		
		if(Input.touchCount > 0)
		{
		  LostTrackElapsedTime = 0.0f;
		}
		
		if (m_ActiveSex == ESex.Male)
		{
			if (m_SettingsMaleCheckBox != null)
			{
				m_SettingsMaleCheckBox.isChecked = true;
			}
			if (m_SettingsFemaleCheckBox != null)
			{
				m_SettingsFemaleCheckBox.isChecked = false;
			}
		}
		else
		{
			if (m_SettingsMaleCheckBox != null)
			{
				m_SettingsMaleCheckBox.isChecked = false;
			}
			if (m_SettingsFemaleCheckBox != null)
			{
				m_SettingsFemaleCheckBox.isChecked = true;
			}
		}

        OpenSliderUI();
		
		UIFadeEffectManager();
		
		if (m_CanSaveScreenshot && !m_OptionsUI.active)
		{
			m_SavePhotoTimer -= Time.deltaTime;
			if (m_SavePhotoTimer <= 0.0f)
			{
                StartCoroutine(SaveButtonBehaviour ());
                EtceteraAndroid.showAlert("IMAGE SAVED", "Folder: Root/4D Anatomy/", "OK");
				m_CanSaveScreenshot = false;
			}
		}
	}

    // _____________________________________________________________________________
    public void OpenSliderUI()
    {
        m_OptionsUI.transform.localPosition = new Vector3(m__SliderSettingTween, -27f, m_OptionsUI.transform.localPosition.z);

        if (m_SettingsIsOpen && m_SettingWasClicked)
        {
            UTween.To<float>(this, 0.9f, "m__SliderSettingTween", 36f, new Transition(Cubic.easeOut));
            m_SettingsIsOpen = true;
            m_SettingWasClicked = false;
        }
        else if (!m_SettingsIsOpen && m_SettingWasClicked)
        {
            UTween.To<float>(this, 0.5f, "m__SliderSettingTween", -32f, new Transition(Cubic.easeIn));
            m_SettingsIsOpen = false;
            m_SettingWasClicked = false;
        }
    }
	
	// _____________________________________________________________________________
	public void ShowOptionsUI ( GameObject _sender )
	{
        LogTouch("Options", "Show");

		if (m_AnatomyUI != null)
		{
			m_AnatomyUI.SetActiveRecursively(false);
		}

		if (m_HelpUI != null)
		{
			m_HelpUI.SetActiveRecursively(false);
		}

		if (m_OptionsUI != null)
		{
            m_SettingsIsOpen = true;
            m_SettingWasClicked = true;
		}

		if (m_WatermarkUI != null)
		{
			m_WatermarkUI.SetActiveRecursively(false);	
		}
		RecordCurrentVisibleUI();

        UIFadeEffectRestartCounter();

        TutorialClickOptionsDone();
        if (!m_CanFinishTutorial)
            m_CanFinishTutorial = true;
	}
	
	// _____________________________________________________________________________
	public void ShowAnatomyUI ( GameObject _sender )
	{
        LogTouch("CloseButton", "close");

		m_HelpButtonStartTime = Time.timeSinceLevelLoad;

		if (m_OptionsUI != null)
		{
			m_SettingsIsOpen = false;
            m_SettingWasClicked = true;
		}
		if (m_AnatomyUI != null)
		{
			m_AnatomyUI.SetActiveRecursively(true);
		}
		if (m_HelpUI != null && !DisableHelpButton())
		{
			m_HelpUI.SetActiveRecursively(true);
		}
		if (m_WatermarkUI != null)
		{
			m_WatermarkUI.SetActiveRecursively(true);	
		}
		RecordCurrentVisibleUI();
        UIFadeEffectRestartCounter();
	}
	
	// _____________________________________________________________________________
	public void ToggleMaleFemale()
	{
        if (m_SettingsIsOpen)
            return;

		if (m_MaleBody == null || m_FemaleBody == null)
		{
			return;
		}
		
		bool bodyDetected = (m_CurrentTrackingStatus == TrackableBehaviour.Status.DETECTED || m_CurrentTrackingStatus == TrackableBehaviour.Status.TRACKED);
		if (m_ActiveSex == ESex.Male)
		{
			m_MaleBody.SetActiveRecursively(false);
			if (bodyDetected)
			{
				m_FemaleBody.SetActiveRecursively(true);
			}
		}
		else
		{
			m_FemaleBody.SetActiveRecursively(false);
			if (bodyDetected)
			{
				m_MaleBody.SetActiveRecursively(true);
			}
		}
		m_ActiveSex = (m_ActiveSex == ESex.Male) ? ESex.Female : ESex.Male;
	}
	
	// _____________________________________________________________________________
	public void ToggleMale ( bool _checked )
	{
        LogTouch("ToggleMale", _checked.ToString());

        if (!m_SettingsIsOpen)
            return;

		if (m_ActiveSex == ESex.Male)
		{
			return;
		}

        if (audioSource.isPlaying)
        {
            audioSource.Stop();
            audioSource.PlayOneShot(audioClip);
        }
        else
        {
            audioSource.PlayOneShot(audioClip);
        }

		if (m_MaleBody == null || m_FemaleBody == null)
		{
			return;
		}
		
		bool bodyDetected = (m_CurrentTrackingStatus == TrackableBehaviour.Status.DETECTED || m_CurrentTrackingStatus == TrackableBehaviour.Status.TRACKED);
		if (bodyDetected )
		{	
			Debug.Log("ToggleMale m_Checked = " + _checked);
            m_MaleBody.SetActiveRecursively(_checked);
            m_FemaleBody.SetActiveRecursively(!_checked);
		}
		else
		{
			m_MaleBody.SetActiveRecursively(false);
            m_FemaleBody.SetActiveRecursively(false);
		}

        if (_checked)
        {
            m_ActiveSex = ESex.Male;
        }
        else
        {
            m_ActiveSex = ESex.Female;
        }
        TutorialChangeGenderDone();
	}
	
	// _____________________________________________________________________________
	public void ToggleFemale ( bool _checked )
	{
        LogTouch("ToggleFemale", _checked.ToString());

        if (!m_SettingsIsOpen)
            return;

		if (m_ActiveSex == ESex.Female)
		{
			return;
		}

		if (m_MaleBody == null || m_FemaleBody == null)
		{
			return;
		}
		
		bool bodyDetected = (m_CurrentTrackingStatus == TrackableBehaviour.Status.DETECTED || m_CurrentTrackingStatus == TrackableBehaviour.Status.TRACKED);
		if (bodyDetected )
		{	
            m_FemaleBody.SetActiveRecursively(_checked);
            m_MaleBody.SetActiveRecursively(!_checked);
		}
		else
		{
            m_FemaleBody.SetActiveRecursively(false);
			m_MaleBody.SetActiveRecursively(false);
		}

        if (_checked)
        {
            m_ActiveSex = ESex.Female;
        }
        else
        {
            m_ActiveSex = ESex.Male;
        }
        TutorialChangeGenderDone();
	}
	
	// _____________________________________________________________________________
	public void OnIntegumentarySlider ( float _sliderValue )
	{
		_sliderValue = Mathf.Clamp(_sliderValue, 0f, 1f);
		
		if (m_MaleSystems.ContainsKey(AnatomicalSystemBehaviour.EAnatomicalSystem.Integumentary))
		{
			SetMeshMaterialAlpha(m_MaleSystems[AnatomicalSystemBehaviour.EAnatomicalSystem.Integumentary].gameObject, _sliderValue);
		}
		if (m_FemaleSystems.ContainsKey(AnatomicalSystemBehaviour.EAnatomicalSystem.Integumentary))
		{
			SetMeshMaterialAlpha(m_FemaleSystems[AnatomicalSystemBehaviour.EAnatomicalSystem.Integumentary].gameObject, _sliderValue);
		}

        UIFadeEffectRestartCounter();

        if (m_CanFinishTutorial)
            TutorViewAnatomySystem();

        if(!SliderTouched)
            LogTouch("Integumentary_Slider", _sliderValue.ToString());
	}
	
	// _____________________________________________________________________________
	private void SetMeshMaterialAlpha ( GameObject _obj, float _alpha )
	{
		if (_obj == null)
		{
			return;
		}
		
		Component[] meshes = _obj.GetComponentsInChildren(typeof(MeshRenderer), true);
		
		foreach (Component c in meshes)
		{
			MeshRenderer rend = (MeshRenderer)c;
			if (rend != null && rend.materials != null)
			{
				foreach (Material m in rend.materials)
				{
					Color col = m.color;
					col.a = _alpha;
					m.color = col;
				}
			}
		}
	}
	
	// _____________________________________________________________________________
	private void ToggleAnatomicalSystem ( AnatomicalSystemBehaviour.EAnatomicalSystem _system, bool _checked )
	{
		if (m_MaleSystems.ContainsKey(_system))
		{
			if (_checked)
			{
				m_MaleSystems[_system].Show();
			}
			else
			{
				m_MaleSystems[_system].Hide();
			}
		}

		if (m_FemaleSystems.ContainsKey(_system))
		{
			if (_checked)
			{
				m_FemaleSystems[_system].Show();
			}
			else
			{
				m_FemaleSystems[_system].Hide();
			}
		}

        if (!StartAnimationRunning)
        {
            LogTouch(_system.ToString(), _checked.ToString());
        }
	}
	
	public void ToggleMuscular ( bool _checked ) { ToggleAnatomicalSystem(AnatomicalSystemBehaviour.EAnatomicalSystem.Muscular, _checked); UIFadeEffectRestartCounter(); if (m_CanFinishTutorial) TutorViewAnatomySystem(); }
	public void ToggleSkeletal ( bool _checked ) { ToggleAnatomicalSystem(AnatomicalSystemBehaviour.EAnatomicalSystem.Skeletal, _checked); UIFadeEffectRestartCounter(); if (m_CanFinishTutorial) TutorViewAnatomySystem(); }
    public void ToggleCirculatory(bool _checked) { ToggleAnatomicalSystem(AnatomicalSystemBehaviour.EAnatomicalSystem.Circulatory, _checked); UIFadeEffectRestartCounter(); if (m_CanFinishTutorial) TutorViewAnatomySystem(); }
    public void ToggleNervous(bool _checked) { ToggleAnatomicalSystem(AnatomicalSystemBehaviour.EAnatomicalSystem.Nervous, _checked); UIFadeEffectRestartCounter(); if (m_CanFinishTutorial) TutorViewAnatomySystem(); }
	public void ToggleGastrointestinal(bool _checked) { ToggleAnatomicalSystem(AnatomicalSystemBehaviour.EAnatomicalSystem.Gastrointestinal, _checked); UIFadeEffectRestartCounter(); if (m_CanFinishTutorial) TutorViewAnatomySystem(); }
    public void ToggleRespiratory(bool _checked) { ToggleAnatomicalSystem(AnatomicalSystemBehaviour.EAnatomicalSystem.Respiratory, _checked); UIFadeEffectRestartCounter(); if (m_CanFinishTutorial) TutorViewAnatomySystem(); }
	public void ToggleReproductive ( bool _checked ) { ToggleAnatomicalSystem(AnatomicalSystemBehaviour.EAnatomicalSystem.Reproductive, _checked); UIFadeEffectRestartCounter(); if (m_CanFinishTutorial) TutorViewAnatomySystem(); }
	public void ToggleUrinary ( bool _checked ) { ToggleAnatomicalSystem(AnatomicalSystemBehaviour.EAnatomicalSystem.Urinary, _checked); UIFadeEffectRestartCounter(); if (m_CanFinishTutorial) TutorViewAnatomySystem(); }
	public void ToggleLymphatic ( bool _checked ) { ToggleAnatomicalSystem(AnatomicalSystemBehaviour.EAnatomicalSystem.Lymphatic, _checked); UIFadeEffectRestartCounter(); if (m_CanFinishTutorial) TutorViewAnatomySystem(); }
	
	// _____________________________________________________________________________
	public void AirPrintPhotoButton ( GameObject _sender )
	{
        LogTouch("PrintTarget", "AirPrint");

        if (!m_SettingsIsOpen)
            return;

        TutorialTargetFeatureDone();
		GALDARIX_TargetPictureIOSFunctions.AirPrintImage(m_UseTargetTexture);
	}
	
	// _____________________________________________________________________________
	public void SavePhotoButton ( GameObject _sender )
	{
        LogTouch("SaveTarget", "Save");

        if (!m_SettingsIsOpen)
            return;

        TutorialTargetFeatureDone();
		m_OptionsUI.SetActiveRecursively(false);
		m_CanSaveScreenshot = true;
		m_SavePhotoTimer = 0.5f;
	}

	// _____________________________________________________________________________
	IEnumerator SaveButtonBehaviour ()
	{
		string path = SaveImageTargetToSDCard();
		
		#if UNITY_ANDROID
		bool didSave = EtceteraAndroid.saveImageToGallery(path, "4d Anatomy Image");
		#endif
		
		yield return new WaitForSeconds(0.1f);
		
		m_OptionsUI.SetActiveRecursively(true);
	}
	
	private string SaveImageTargetToSDCard()
	{
		// we outta repurpose that sucker
		Texture2D newTargetImage = new Texture2D(m_UseTargetTexture.width, m_UseTargetTexture.height, TextureFormat.RGB24, false);
		newTargetImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		newTargetImage.Apply();
		
		byte[] bytes = m_UseTargetTexture.EncodeToPNG();
		
		Destroy(newTargetImage);
		string path = string.Empty;
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!System.IO.Directory.Exists("/sdcard/4D Anatomy"))
			{
				System.IO.Directory.CreateDirectory("/sdcard/4D Anatomy");
			}
			path = System.IO.Path.Combine("/sdcard/4D Anatomy", "Target Image.png");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{				
			path = Application.persistentDataPath + "/Target Image.png";						
		}
		
		System.IO.File.WriteAllBytes(path, bytes); 
		imagePath = path;
		return path;
	}
	
	// _____________________________________________________________________________
	public void EMailPhotoButton ( GameObject _sender )
	{
        LogTouch("E-mailTarget", "E-mail");

        if (!m_SettingsIsOpen)
            return;

		if (Application.platform == RuntimePlatform.Android)
		{
			string path = SaveImageTargetToSDCard();
			EtceteraAndroid.showEmailComposer(string.Empty, "4d Anatomy -> Image Target", string.Empty, true, path);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GALDARIX_TargetPictureIOSFunctions.EMailImage(m_UseTargetTexture, m_TestEMail);
		}
        TutorialTargetFeatureDone();
	}
	
	// _____________________________________________________________________________
	public void ShowMoreInfo ()
	{
        LogTouch("Website", m_HomepageURL);

        if (!m_SettingsIsOpen)
            return;

		Debug.Log("Application.OpenURL(" + m_HomepageURL + ");");
		Application.OpenURL(m_HomepageURL);
	}
	
	// _____________________________________________________________________________
	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{		
		m_CurrentTrackingStatus = newStatus;
		
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED)
		{
			LostTrack = false;
			OnTrackingFound();
		}
		else
		{
			LostTrack = true;
		}
	}
	
	// _____________________________________________________________________________
	private void RecordCurrentVisibleSex()
	{
		if (m_MaleBody != null && m_MaleBody.active)
		{
			m_ActiveSex = ESex.Male;
		}
		else 
		{
			m_ActiveSex = ESex.Female;
		}
	}
	
	// _____________________________________________________________________________
	private void RecordCurrentVisibleUI()
	{
		if (m_OptionsUI != null && m_OptionsUI.active)
		{
			m_ActiveUI = EUISet.Settings;
		}
		else
		{
			m_ActiveUI = EUISet.Anatomy;
		}
	}
	
	// _____________________________________________________________________________
	private void OnTrackingFound()
	{
		if (m_ActiveUI == EUISet.Anatomy)
		{
			ShowAnatomyUI(null);
		}
		if (m_ActiveSex == ESex.Male)
		{
			if (m_MaleBody != null)
			{
				m_MaleBody.SetActiveRecursively(true);
			}
		}
		else
		{
			if (m_FemaleBody != null)
			{
				m_FemaleBody.SetActiveRecursively(true);	
			}
		}
        TutorialTargetImageDone();
        UIFadeEffectRestartCounter();
	}
	
	// _____________________________________________________________________________
	private void OnTrackingLost()
	{
		// if we lost body tracking, hide anatomy ui
		if (m_ActiveUI == EUISet.Anatomy && m_AnatomyUI != null)
		{
			m_AnatomyUI.SetActiveRecursively(false);	
		}
		
		if (m_ActiveSex == ESex.Male)
		{
			if (m_MaleBody != null)
			{
				m_MaleBody.SetActiveRecursively(false);
			}
		}
		else
		{
			if (m_FemaleBody != null)
			{
				m_FemaleBody.SetActiveRecursively(false);	
			}
		}
	}
	
	// _____________________________________________________________________________
	private void UIFadeEffectManager()
	{
		m_FadeEffectCounter -= Time.deltaTime;
		
		if (m_FadeEffectCounter <= 0.0f && m_FadeEffectIsActiveUI == false)
		{
			UIToggleFadeEffect();
		}
		UIFadeGetInput();
	}
	
	// _____________________________________________________________________________
	private void UIFadeGetInput()
	{
		if (Input.GetMouseButtonUp(0)  ||
		    (Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Ended))
		{
			if (m_FadeEffectIsActiveUI == true)
			{
                LogTouch("ShowUI", "ShowUI");
				m_FadeEffectCounter = m_timeToFade;
				m_FadeEffectIsActiveUI = false;
				UIFadeOutEffectAction ();
			}
			else
			{
				m_FadeEffectCounter = m_timeToFade;
			}
		}
	}
	
	private void UIFadeEffectRestartCounter()
	{
		m_FadeEffectCounter = m_timeToFade;
		if (m_FadeEffectIsActiveUI == true)
		{
			UIToggleFadeEffect();
		}
	}
	
	// _____________________________________________________________________________
	private void UIToggleFadeEffect()
	{
		if (m_FadeEffectIsActiveUI == false)
		{
			m_FadeEffectIsActiveUI = true;
			UIFadeInEffectAction ();
		}
		else
		{
			m_FadeEffectIsActiveUI = false;
			UIFadeOutEffectAction ();
		}
	}

    private void LogTouch(string ButtonTitle, string ButtonState)
    {
        string EventName = "UITouch";

        float loadTime = Time.timeSinceLevelLoad;

        if (loadTime > 0.4f)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("ButtonTitle", ButtonTitle);
            parameters.Add("ButtonState", ButtonState);
            #if !UNITY_EDITOR
            FlurryAndroid.logEvent(EventName, parameters, false);
            #endif
            Debug.Log("UITouch " + EventName + ": " + ButtonTitle);
        }
    }
	
	private enum ESex : int
	{
		Male = 0,
		Female
	}
	
	private enum EUISet : int
	{
		Anatomy = 0,
		Settings,
        Printer
	}
}
