/*
 * Builds a small Unity world for the anatomy app and drives it from text commands. Launch resets
 * the Host, sets the platform, screen size and data path, registers the Splash and scene builders,
 * loads Splash and runs one frame; Program calls it before any Command. BuildScene creates every
 * object of the scene and fills the scripts' fields with the objects, clips and receivers they
 * reference. Command turns one line into tracker status changes, taps, slider values, mouse clicks
 * or touch sequences, and moves the Host forward only in whole frames of FrameTime through Frames,
 * which sleeps between frames when RealTime is set.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does Unity's part for the viewer: builds its levels from the project's classes, as the scenes
/// wire them, and turns typed commands into the player's input, 30 frames a second.
/// </summary>
public static class Viewer
{
	/// <summary>
	/// Launch registers BuildScene under this name but loads only Splash itself.
	/// </summary>
	public const string Level = "MedicalScene_SingleTarget";
	/// <summary>
	/// About 0.0333 s per frame: "wait 1" becomes 30 frames, and in real time each frame sleeps
	/// (int)33.33 = 33 ms.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	// the example paces its frames in real time, as a device would; the tests run them at once
	public static bool RealTime;

	/// <summary>
	/// The order must match EAnatomicalSystem, because Body casts each index to that enum; index 0
	/// is Integumentary and index 9 is Lymphatic.
	/// </summary>
	static readonly string[] Systems = { "Integumentary", "Muscular", "Skeletal", "Circulatory", "Nervous", "Gastrointestinal", "Respiratory", "Reproductive", "Urinary", "Lymphatic" };

	//_____________________________________________________________________________
	public static void Launch ( RuntimePlatform _platform, int _width, int _height, string _dataPath )
	{
		Host.Reset();
		Application.platform = _platform;
		Screen.width = _width;
		Screen.height = _height;
		Application.persistentDataPath = _dataPath;
		Host.RegisterLevel("Splash", BuildSplash);
		Host.RegisterLevel(Level, BuildScene);
		// Launch ends with one frame, so the first command starts after the splash has run a
		// frame.
		Host.LoadLevel("Splash");
		Host.Frame(FrameTime);
	}

	//_____________________________________________________________________________
	public static void BuildSplash ()
	{
		// Splash is a root object holding a UITexture and the behaviour that stretches it to the
		// screen.
		GameObject splash = Make("Splash", null);
		splash.AddComponent<UITexture>();
		splash.AddComponent<StretchUITextureToScreenBehaviour>();
	}

	//_____________________________________________________________________________
	public static void BuildScene ()
	{
		// Named placeholder clips; click is shared by the manager, the anatomy UI's AudioSource,
		// the 3D buttons and the free camera button.
		AudioClip click = new AudioClip { name = "click" }, altClick = new AudioClip { name = "alt click" }, hover = new AudioClip { name = "hover" };

		GameObject arCamera = Make("ARCamera", null);
		// The MainCamera tag lets Camera.main find this camera.
		arCamera.tag = "MainCamera";
		arCamera.AddComponent<Camera>();
		arCamera.AddComponent<CameraFocusMode>();
		arCamera.transform.localPosition = new Vector3(0, 0, -1000);

		// the image target holds both bodies; the scene shows the female one
		GameObject target = Make("ImageTarget", null);
		// Command's "found" and "lost" use FindObjectOfType, and this is the only
		// TrackableBehaviour built, so they act on this target; DataSet.TryGetTrackableByID
		// matches it by ID 1.
		ImageTargetBehaviour trackable = target.AddComponent<ImageTargetBehaviour>();
		trackable.TrackableName = "AnatomyTarget";
		trackable.ID = 1;
		target.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(512, 512);
		GameObject[] male = Body("Male", target), female = Body("Female", target);
		// Both bodies are built, and the male root is turned off with all its children, so only
		// the female body shows at start.
		male[0].SetActiveRecursively(false);

		GameObject managerObject = Make("UIManager", null);
		managerObject.AddComponent<AudioSource>();
		AnatomyUIManagerBehaviour manager = managerObject.AddComponent<AnatomyUIManagerBehaviour>();
		manager.audioClip = click;
		manager.m_timeToFade = 10;
		manager.m_MaleBody = male[0];
		manager.m_FemaleBody = female[0];

		// NGUI: the anatomy, options, help and watermark sets, faded together
		GameObject ui = Make("UIRoot", null);
		// The fade uses GetComponentsInChildren with inactive objects included, so it covers every
		// widget under UIRoot, including hidden tutorial windows.
		ui.AddComponent<UIFadeEffectBehaviour>();
		// The chained assignment stores the object in the manager's field and in the local at
		// once; the same pattern is used for OptionsUI and Fader.
		GameObject anatomyUI = manager.m_AnatomyUI = Make("AnatomyUI", ui);
		GameObject optionsButton = Button("OptionsButton", anatomyUI, manager.ShowOptionsUI);
		UIImageButton imageButton = optionsButton.AddComponent<UIImageButton>();
		// The image button swaps the UISprite that Button already added to this object.
		imageButton.target = optionsButton.GetComponent<UISprite>();
		imageButton.normalSprite = "options";
		imageButton.hoverSprite = "options_hover";
		imageButton.pressedSprite = "options_pressed";

		GameObject optionsUI = manager.m_OptionsUI = Make("OptionsUI", ui);
		GameObject sexGroup = Make("SexGroup", optionsUI);
		sexGroup.AddComponent<UISavedOption>();
		// Each checkbox sends its function name to the manager object by SendMessage, and only
		// when isChecked actually changes.
		manager.m_SettingsMaleCheckBox = Checkbox("MaleCheckbox", sexGroup, managerObject, "ToggleMale");
		manager.m_SettingsFemaleCheckBox = Checkbox("FemaleCheckbox", sexGroup, managerObject, "ToggleFemale");
		// Ten slots: the loop starts at 1, so Integumentary gets no checkbox. For example, i = 1
		// puts MuscularCheckbox in slot 0, and i = 9 puts LymphaticCheckbox in slot 8. Slot 9 is
		// filled below by the opacity slider.
		GameObject[] animated = new GameObject[Systems.Length];
		for (int i = 1; i < Systems.Length; i++)
		{
			animated[i - 1] = Checkbox(Systems[i] + "Checkbox", optionsUI, managerObject, "Toggle" + Systems[i]).gameObject;
		}
		// The opacity slider takes the last slot and stands in for Integumentary in
		// StartAnimation's ToggleButtons.
		GameObject opacity = animated[Systems.Length - 1] = Make("OpacitySlider", optionsUI);
		UISlider opacitySlider = opacity.AddComponent<UISlider>();
		opacitySlider.eventReceiver = managerObject;
		opacitySlider.functionName = "OnIntegumentarySlider";
		opacity.AddComponent<UISliderColors>().sprite = opacity.AddComponent<UISprite>();
		// The percent label is a child of the slider object.
		opacity.AddComponent<UISliderPercentLabelUpdateBehaviour>().m_PercentLabel = Make("OpacityLabel", opacity).AddComponent<UILabel>();
		manager.m_btPrint = Button("PrintButton", optionsUI, manager.AirPrintPhotoButton);
		Button("SaveButton", optionsUI, manager.SavePhotoButton);
		Button("EMailButton", optionsUI, manager.EMailPhotoButton);
		// A parameterless anonymous method converts to VoidDelegate and ignores its GameObject
		// argument.
		Button("MoreInfoButton", optionsUI, delegate { manager.ShowMoreInfo(); });
		Button("CloseButton", optionsUI, manager.ShowAnatomyUI);
		UIPanel optionsPanel = Make("OptionsPanel", optionsUI).AddComponent<UIPanel>();
		optionsPanel.clipping = UIDrawCall.Clipping.SoftClip;
		optionsPanel.clipRange = new Vector4(0, 0, 150, 400);
		UIPanelAutoSetCenter center = optionsPanel.gameObject.AddComponent<UIPanelAutoSetCenter>();
		center.minWidth = 200;
		center.minWidthEventReceiver = managerObject;

		StartAnimation startAnimation = anatomyUI.AddComponent<StartAnimation>();
		// StartAnimation's object gets its own AudioSource with the click clip.
		anatomyUI.AddComponent<AudioSource>().clip = click;
		startAnimation.FunctionDelay = 0.2f;
		startAnimation.RestartDelay = 5f;
		startAnimation.DebounceTime = 3f;
		// Passes all ten slots: nine system checkboxes plus the opacity slider.
		startAnimation.ToggleButtons = animated;
		startAnimation.UIManager = manager;

		manager.m_HelpUI = Make("HelpUI", ui);
		Make("HelpSprite", manager.m_HelpUI).AddComponent<UISprite>();
		UIStick stick = manager.m_HelpUI.AddComponent<UIStick>();
		stick.side = UIAnchor.Side.TopRight;
		stick.padding = new RectOffset(10, 10, 10, 10);
		manager.m_WatermarkUI = Make("WatermarkUI", ui);
		manager.m_WatermarkUI.AddComponent<UISprite>();
		UIHook hook = manager.m_WatermarkUI.AddComponent<UIHook>();
		hook.hookToParam = UIHook.Param.ScreenW;
		hook.localParamToChange = UIHook.Param.LocalPosX;
		hook.multiplier = 0.5f;
		hook.offset = -100f;

		TutorialBehaviour tutorial = Make("Tutorial", ui).AddComponent<TutorialBehaviour>();
		// Five windows are built as children of the tutorial, each with a sprite and inactive
		// until shown.
		tutorial._tutorialWindows = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			tutorial._tutorialWindows[i] = Make("TutorialWindow" + i, tutorial.gameObject);
			tutorial._tutorialWindows[i].AddComponent<UISprite>();
			tutorial._tutorialWindows[i].active = false;
		}

		GameObject analytics = Make("Analytics", null);
		// The AnalyticsServer program listens on this address.
		analytics.AddComponent<Analytics>().m_TestServer = "127.0.0.1";
		analytics.AddComponent<AnalyticsForImageTargets>();
		analytics.AddComponent<MyLog>();

		// the 3D buttons, seen through the GUI camera
		GameObject guiCamera = Make("GUICamera", null);
		guiCamera.transform.localPosition = new Vector3(0, 0, -100);
		// UISystem's guiCamera is the GUICamera object at z = -100, not the AR camera at z =
		// -1000.
		Make("UISystem", null).AddComponent<UISystem>().guiCamera = guiCamera.AddComponent<Camera>();
		GameObject buttons = Make("Buttons3D", null);
		// A strip 160 wide and as tall as the screen, centred 80 from the right edge. At 1024×768
		// its local position is (1024-80-512, 384-384, 0) = (432, 0, 0), so it covers screen x 864
		// to 1024. It is then pushed 50 further along z.
		GameObject clipRegion = Place(Make("ButtonsClipRegion", buttons), Screen.width - 80, Screen.height * 0.5f, 160, Screen.height);
		clipRegion.transform.localPosition = clipRegion.transform.localPosition + new Vector3(0, 0, 50);
		ToggleModelGender gender = Make("GenderSwitch", buttons).AddComponent<ToggleModelGender>();
		string[] names = { "FemaleButton", "MaleButton", "BodyTypeToggle" };
		for (int i = 0; i < names.Length; i++)
		{
			// All three buttons share the gender switch as their handler. Their y is height - 100
			// - 60i, so at 768 high they sit at 668, 608 and 548, all inside the clip strip.
			Button3D(names[i], buttons, Screen.width - 40, Screen.height - 100 - 60 * i, gender, clipRegion, click, hover);
		}
		GameObject[] onOff = new GameObject[10];
		for (int i = 0; i < onOff.Length; i++)
		{
			// Indices 0 to 8 use Integumentary through Urinary, and index 9 is the towel, so
			// Lymphatic gets no on/off button. At 768 high, y runs from 668 down to 218 in steps
			// of 50.
			string layer = i < 9 ? Systems[i] : "Towel";
			onOff[i] = Button3D("OnOff" + layer, buttons, Screen.width - 120, Screen.height - 100 - 50 * i, null, clipRegion, click, hover).gameObject;
			// Button3D is given no handler here; each button's handler becomes a ToggleBodyParts
			// on the button itself.
			onOff[i].GetComponent<UIButton>().onMouseUpHandler = onOff[i].AddComponent<ToggleBodyParts>();
		}
		// Part i + 1 of each body pairs with onOff[i]; the towel is part 11 with onOff[9], and
		// part 10 (Lymphatic) is not handed to the switch.
		gender.maleObject = male[0];
		gender.femaleObject = female[0];
		gender.maleIntegumentaryLayer = male[1]; gender.femaleIntegumentaryLayer = female[1]; gender.onOffIntegumentaryLayer = onOff[0];
		gender.maleMuscularLayer = male[2]; gender.femaleMuscularLayer = female[2]; gender.onOffMuscularLayer = onOff[1];
		gender.maleSkeletalLayer = male[3]; gender.femaleSkeletalLayer = female[3]; gender.onOffSkeletalLayer = onOff[2];
		gender.maleCirculatoryLayer = male[4]; gender.femaleCirculatoryLayer = female[4]; gender.onOffCirculatoryLayer = onOff[3];
		gender.maleNervousLayer = male[5]; gender.femaleNervousLayer = female[5]; gender.onOffNervousLayer = onOff[4];
		gender.maleGastroIntestenialLayer = male[6]; gender.femaleGastroIntestenialLayer = female[6]; gender.onOffGastroIntestenialLayer = onOff[5];
		gender.maleRespiratoryLayer = male[7]; gender.femaleRespiratoryLayer = female[7]; gender.onOffRespiratoryLayer = onOff[6];
		gender.maleReproductiveLayer = male[8]; gender.femaleReproductiveLayer = female[8]; gender.onOffReproductiveLayer = onOff[7];
		gender.maleUrinaryLayer = male[9]; gender.femaleUrinaryLayer = female[9]; gender.onOffUrinaryLayer = onOff[8];
		gender.maleTowel = male[11]; gender.femaleTowel = female[11]; gender.onOffTowel = onOff[9];
		GameObject fader = gender.fader = Make("Fader", buttons);
		fader.AddComponent<FadeBodyParts>();
		// GetComponent relies on the UISlider required by FadeBodyParts' RequireComponent
		// attribute. Pointing eventReceiver at the fader itself makes the slider's default
		// OnSliderChange message reach FadeBodyParts.
		fader.GetComponent<UISlider>().eventReceiver = fader;

		// At 1024×768 the button's local position is (50-512, 50-384, 0) = (-462, -334, 0).
		GameObject freeCamera = Place(Make("FreeCameraButton", null), 50, 50, 60, 60);
		freeCamera.AddComponent<AudioSource>();
		FreeCameraButtonBehaviour freeButton = freeCamera.AddComponent<FreeCameraButtonBehaviour>();
		freeButton.m_ClickSound = click;
		freeButton.m_ClickAltSound = altClick;
		freeButton.m_OnMouseUpCallback.m_Handler = managerObject;
		// On mouse up the button sends ToggleMaleFemale to the UI manager object.
		freeButton.m_OnMouseUpCallback.m_Message = "ToggleMaleFemale";

		PrintTargetMenu printMenu = Make("PrintMenu", null).AddComponent<PrintTargetMenu>();
		printMenu.m_MenuBackgroundTexture = new Texture2D(512, 512);
		// Showing the print menu disables the watermark.
		printMenu.m_ObjectsToDisableOnShow = new GameObject[] { manager.m_WatermarkUI };

		// HD and SD art by the screen: blank placeholders registered as resources
		Resolution resolution = Make("Resolution", null).AddComponent<Resolution>();
		// Registers inactive "Atlas/BackgroundAtlasHD" and "...SD" resources and returns a
		// separate inactive BackgroundAtlas reference.
		resolution.referenceAtlas = Asset<UIAtlas>("BackgroundAtlas", "Atlas/BackgroundAtlas");
		resolution.referenceFont = Asset<UIFont>("AnatomyFont_SD", "Fonts/AnatomyFont/AnatomyFont");
	}

	//_____________________________________________________________________________
	// one typed command; false once the player quits
	public static bool Command ( string _line )
	{
		// Runs of spaces count as one, so "tap  X" works; a blank line runs no frame and keeps the
		// loop going.
		string[] a = _line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
		{
			return true;
		}
		// Both arguments are parsed for every command. Missing or non-numeric ones give 0, so a
		// name in position 1 makes x zero, which no command that takes a name uses.
		float x = Arg(a, 1), y = Arg(a, 2);
		switch (a[0])
		{
		case "wait":
			// The wait rounds to whole frames and runs at least one. For example, "wait 0.5" gives
			// 15 frames, while "wait", "wait 0" and negative waits give 1.
			Frames(Mathf.Max(1, (int)Math.Round(x / FrameTime)));
			break;
		case "found":
		case "lost":
			TrackableBehaviour trackable = (TrackableBehaviour)UnityEngine.Object.FindObjectOfType(typeof(TrackableBehaviour));
			if (trackable != null)
			{
				// "found" sets TRACKED and "lost" sets NOT_FOUND; SetStatus passes the previous
				// status to every registered handler.
				trackable.SetStatus(a[0] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
			}
			Frames(1);
			break;
		case "tap":
			GameObject control = Host.Find(a[1]);
			// A missing or inactive control is ignored, but a frame still passes.
			if (control != null && control.active)
			{
				control.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				control.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				// The press, release and click messages reach whatever scripts the control holds.
				// With DontRequireReceiver, a control with no handler is not an error. A
				// UICheckbox flips on OnClick, and a UIEventListener calls its onClick.
				control.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
			Frames(1);
			break;
		case "slide":
			control = Host.Find(a[1]);
			UISlider slider = control != null ? control.GetComponent<UISlider>() : null;
			if (slider != null)
			{
				// The value is the third word, since x is parsed from the name. For example,
				// "slide OpacitySlider 0.25" sets 0.25; the slider clamps to 0..1 and reports only
				// a change.
				slider.sliderValue = y;
			}
			Frames(1);
			break;
		case "click":
			// A press frame followed by a release frame at the same point, two frames in all.
			Host.SetMouse(new Vector3(x, y, 0), true, false);
			Frames(1);
			Host.SetMouse(new Vector3(x, y, 0), false, true);
			Frames(1);
			break;
		case "touch":
			// One finger with no move: a Began frame, an Ended frame and then an empty frame.
			Touches(1, new Vector2(x, y));
			break;
		case "doubletap":
			Touches(1, new Vector2(x, y));
			// The second sequence carries tapCount 2.
			Touches(2, new Vector2(x, y));
			break;
		case "drag":
			// Starts at (x, y) and moves by the 3rd and 4th numbers over ten frames.
			Touches(1, new Vector2(x, y), new Vector2(Arg(a, 3), Arg(a, 4)));
			break;
		case "pinch":
			// Two fingers start 200 apart about the screen centre and each moves x/2 outward. For
			// example, "pinch 100" spreads them from 200 to 300 apart, and a negative x brings
			// them together.
			float d = x * 0.5f;
			Touches(1, new Vector2(Screen.width * 0.5f - 100, Screen.height * 0.5f), new Vector2(-d, 0), new Vector2(Screen.width * 0.5f + 100, Screen.height * 0.5f), new Vector2(d, 0));
			break;
		case "pause":
		case "resume":
			Host.Pause(a[0] == "pause");
			Frames(1);
			break;
		case "quit":
			Host.Quit();
			// Returning false makes Program stop reading input.
			return false;
		case "show":
			// With a name, prints that object's description; without one, prints the names of all
			// active objects that have a Transform.
			Console.WriteLine(a.Length > 1 ? Describe(Host.Find(a[1])) : string.Join(" ", UnityEngine.Object.FindSceneObjectsOfType(typeof(Transform)).Where(t => ((Transform)t).gameObject.active).Select(t => t.name)));
			break;
		default:
			Console.WriteLine("unknown command: " + _line);
			break;
		}
		return true;
	}

	static float Arg ( string[] _args, int _index )
	{
		float value;
		// The invariant culture makes "0.5" parse the same on any system locale.
		return _index < _args.Length && float.TryParse(_args[_index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0;
	}

	static void Frames ( int _count )
	{
		for (int i = 0; i < _count; i++)
		{
			Host.Frame(FrameTime);
			if (RealTime)
			{
				// Sleeps only the frame time, so the work done inside a frame adds to the real
				// pace.
				System.Threading.Thread.Sleep((int)(FrameTime * 1000));
			}
		}
	}

	// fingers given as (position, whole move) pairs: they go down, move in ten frames and lift
	static void Touches ( int _tapCount, params Vector2[] _fingers )
	{
		// Fingers move only when at least one move vector is given. Frames 0 to moves + 1 are run,
		// so a move gives 12 frames (Began, ten Moved, Ended) and a plain touch gives 2.
		int moves = _fingers.Length > 1 ? 10 : 0;
		for (int frame = 0; frame <= moves + 1; frame++)
		{
			// When there is no move, done stays 0, which avoids dividing by zero.
			float done = moves == 0 ? 0 : (float)Math.Min(frame, moves) / moves;
			// One touch per (position, move) pair: a length of 1 or 2 gives one finger, and 4
			// gives two.
			Touch[] touches = new Touch[(_fingers.Length + 1) / 2];
			for (int i = 0; i < touches.Length; i++)
			{
				Vector2 move = 2 * i + 1 < _fingers.Length ? _fingers[2 * i + 1] : Vector2.zero;
				touches[i].tapCount = _tapCount;
				touches[i].phase = frame == 0 ? TouchPhase.Began : frame > moves ? TouchPhase.Ended : TouchPhase.Moved;
				// Each Moved frame carries a tenth of the move, so the deltas add up to the whole
				// move. For example, "drag 100 100 50 0" on frame 3 is at (115, 100) with delta
				// (5, 0).
				touches[i].deltaPosition = touches[i].phase == TouchPhase.Moved ? new Vector2(move.x / moves, move.y / moves) : Vector2.zero;
				touches[i].position = _fingers[2 * i] + new Vector2(move.x * done, move.y * done);
			}
			Host.SetTouches(touches);
			Frames(1);
		}
		// Clearing the touches and running one more frame leaves no finger down after the
		// sequence.
		Host.SetTouches();
		Frames(1);
	}

	static string Describe ( GameObject _go )
	{
		if (_go == null)
		{
			return "no such object";
		}
		Transform t = _go.transform;
		// Builds one line from the local transform and then adds the values of whichever renderer,
		// checkbox, slider, label or sprite the object has.
		string s = _go.name + (_go.active ? " active" : " inactive") + " position " + t.localPosition + " scale " + t.localScale + " rotation " + t.localEulerAngles;
		if (_go.renderer != null) s += " alpha " + _go.renderer.material.color.a;
		if (_go.GetComponent<UICheckbox>() != null) s += " checked " + _go.GetComponent<UICheckbox>().isChecked;
		if (_go.GetComponent<UISlider>() != null) s += " value " + _go.GetComponent<UISlider>().sliderValue;
		if (_go.GetComponent<UILabel>() != null) s += " text " + _go.GetComponent<UILabel>().text;
		if (_go.GetComponent<UISprite>() != null) s += " sprite " + _go.GetComponent<UISprite>().spriteName + " alpha " + _go.GetComponent<UISprite>().color.a;
		return s;
	}

	//_____________________________________________________________________________
	// the body, its systems (1 to 10, Integumentary first) and its towel (11)
	static GameObject[] Body ( string _sex, GameObject _target )
	{
		// Slot 0 is the root, slots 1 to 10 follow the Systems order, and slot 11 is the towel.
		GameObject[] parts = new GameObject[12];
		// The root is centred on the screen with a 300×600 collider under the image target, and
		// the Body tag is set on it.
		GameObject body = parts[0] = Place(Make(_sex + "Body", _target), Screen.width * 0.5f, Screen.height * 0.5f, 300, 600);
		body.tag = "Body";
		PinchScale pinch = body.AddComponent<PinchScale>();
		pinch.zoomModifier = 10f;
		pinch.ScaleMin = 0.5f;
		pinch.ScaleMax = 2f;
		body.AddComponent<TouchRotate>();
		for (int i = 0; i < Systems.Length; i++)
		{
			parts[i + 1] = Make(_sex + Systems[i], body);
			// The cast of i relies on Systems and EAnatomicalSystem sharing their order. Each
			// system gets a MeshRenderer, which FadeBodyParts and Describe read.
			parts[i + 1].AddComponent<AnatomicalSystemBehaviour>().m_System = (AnatomicalSystemBehaviour.EAnatomicalSystem)i;
			parts[i + 1].AddComponent<MeshRenderer>();
		}
		parts[11] = Make(_sex + "Towel", body);
		parts[11].AddComponent<MeshRenderer>();
		return parts;
	}

	static GameObject Make ( string _name, GameObject _parent )
	{
		GameObject go = new GameObject(_name);
		if (_parent != null)
		{
			// An object with no parent stays at the root of the scene.
			go.transform.parent = _parent.transform;
		}
		return go;
	}

	// puts an object with a box collider of the given size at a screen point, seen by either camera
	static GameObject Place ( GameObject _go, float _x, float _y, float _width, float _height )
	{
		// An existing BoxCollider is reused rather than duplicated; the collider is always 10
		// deep.
		BoxCollider box = _go.GetComponent<BoxCollider>() ?? _go.AddComponent<BoxCollider>();
		box.size = new Vector3(_width, _height, 10);
		Vector3 parent = _go.transform.parent != null ? _go.transform.parent.position : Vector3.zero;
		// Converts a screen point to coordinates centred on the screen, then subtracts the
		// parent's world position. This puts the object at that point only while the parent is
		// neither rotated nor scaled.
		_go.transform.localPosition = new Vector3(_x - Screen.width * 0.5f, _y - Screen.height * 0.5f, 0) - parent;
		return _go;
	}

	static UICheckbox Checkbox ( string _name, GameObject _parent, GameObject _receiver, string _function )
	{
		GameObject go = Make(_name, _parent);
		go.AddComponent<UISprite>();
		UICheckbox checkbox = go.AddComponent<UICheckbox>();
		checkbox.eventReceiver = _receiver;
		checkbox.functionName = _function;
		return checkbox;
	}

	static GameObject Button ( string _name, GameObject _parent, UIEventListener.VoidDelegate _onClick )
	{
		GameObject go = Make(_name, _parent);
		go.AddComponent<UISprite>();
		// Get reuses an existing listener, and += lets several handlers share one button.
		UIEventListener.Get(go).onClick += _onClick;
		return go;
	}

	static UIButton Button3D ( string _name, GameObject _parent, float _x, float _y, UIEventHandler _handler, GameObject _clipRegion, AudioClip _click, AudioClip _hover )
	{
		GameObject go = Make(_name, _parent);
		UIButton button = go.AddComponent<UIButton>();
		// Each 3D button gets a 40×40 collider at the given screen point.
		Place(go, _x, _y, 40, 40);
		button.normalState = Make(_name + "Normal", go);
		button.hoverState = Make(_name + "Hover", go);
		button.activeState = Make(_name + "Active", go);
		button.onClickSound = _click;
		button.onHoverSound = _hover;
		// A null handler is allowed; the on/off buttons get theirs after this call.
		button.onMouseUpHandler = _handler;
		button.mouseClipRegionObject = _clipRegion;
		return button;
	}

	static T Asset<T> ( string _name, string _path ) where T : Component
	{
		foreach (string size in new string[] { "HD", "SD" })
		{
			// Names each copy after the last path segment, so "Fonts/AnatomyFont/AnatomyFont"
			// gives AnatomyFontHD and AnatomyFontSD; a path with no '/' is used whole.
			GameObject asset = Make(_path.Substring(_path.LastIndexOf('/') + 1) + size, null);
			asset.active = false;
			// Each copy is inactive and registered under the full path plus HD or SD.
			Host.RegisterResource(_path + size, asset.AddComponent<T>());
		}
		GameObject reference = Make(_name, null);
		reference.active = false;
		return reference.AddComponent<T>();
	}
}
