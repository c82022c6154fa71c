/*
 * Runs each job of the viewer end to end on the stub engine. Most tests build the viewer scene
 * with Scene, for iOS, another screen size or with a change applied to it. They then script the
 * user through Run with text commands such as tap, click, touch, slide, wait, found, lost and
 * quit. Afterwards they check objects fetched by name with Go and Get, the printed Output, the
 * preferences and the files under DataPath. J01 starts from the splash through Launch, while J18
 * and J28 build their objects themselves and call the code directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Prime31;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, driven through the example's scene and commands.
public class JobTests : ViewerTest
{
	[Fact]
	public void J01_Splash_StretchesItsTextureThenLoadsTheViewer ()
	{
		// The 800 by 600 screen given here is what the Splash scale is checked against in x and y.
		Launch(RuntimePlatform.Android, 800, 600);
		Run("wait 0.1");
		Assert.Equal(new Vector3(800, 600, 1), Go("Splash").transform.localScale);
		// After 2.4 s in total the viewer is not loaded yet, and by 2.6 s it is, so the level
		// switch must fall between those two times; the stub host destroys root objects such as
		// the splash when it loads the next level.
		Run("wait 2.3");
		Assert.Null(Go("UIManager"));
		Run("wait 0.2");
		Assert.Null(Go("Splash"));
		Assert.NotNull(Go("UIManager"));
	}

	[Fact]
	public void J02_Tracking_ShowsTheBodyUntilLostLongEnoughWithoutATouch ()
	{
		Scene();
		Assert.False(Go("FemaleBody").active);
		Run("found");
		Assert.True(Go("FemaleBody").active);
		Assert.False(Go("MaleBody").active);
		// The body must still show 40 s after lost, with a touch halfway, and be hidden 11 s
		// later, which is 31 s after that touch.
		Run("lost", "wait 20", "touch 10 10", "wait 20");
		Assert.True(Go("FemaleBody").active);
		Run("wait 11");
		Assert.False(Go("FemaleBody").active);
	}

	[Fact]
	public void J03_OptionsPanel_SlidesOpenEasingOutAndClosedEasingIn ()
	{
		Scene();
		Func<float> x = () => Go("OptionsUI").transform.localPosition.x;
		// -32 is the closed position and 36 the open one; each mid-slide check only needs the
		// panel strictly between them, after 0.45 s opening and 0.25 s closing, and the end checks
		// come after 1.05 s and 0.65 s in total.
		Assert.Equal(-32f, x());
		Run("tap OptionsButton", "wait 0.45");
		Assert.InRange(x(), 2f, 35f);
		Run("wait 0.6");
		Assert.Equal(36f, x());
		Run("tap CloseButton", "wait 0.25");
		Assert.InRange(x(), 2f, 35f);
		Run("wait 0.4");
		Assert.Equal(-32f, x());
	}

	[Fact]
	public void J04_Sex_FollowsTheSettingsCheckboxesAndToggleMaleFemale ()
	{
		Scene();
		Run("found", "tap OptionsButton", "tap MaleCheckbox");
		Assert.True(Go("MaleBody").active);
		Assert.False(Go("FemaleBody").active);
		Assert.False(Get<UICheckbox>("FemaleCheckbox").isChecked);
		Run("tap FemaleCheckbox");
		Assert.True(Go("FemaleBody").active);
		Assert.False(Go("MaleBody").active);
		Assert.False(Get<UICheckbox>("MaleCheckbox").isChecked);
		// The click at 50, 50 changes sex only while the options panel is closed: with it open the
		// male body stays hidden, and after CloseButton the same click brings it up.
		Run("click 50 50");
		Assert.False(Go("MaleBody").active);
		Run("tap CloseButton", "click 50 50");
		Assert.True(Go("MaleBody").active);
		Assert.False(Go("FemaleBody").active);
	}

	[Fact]
	public void J05_SystemCheckboxes_ShowAndHideTheSystemOnBothBodies ()
	{
		Scene();
		// SkeletalCheckbox acts on both bodies at once, and a second tap must undo the first.
		Run("tap SkeletalCheckbox");
		Assert.False(Go("MaleSkeletal").active);
		Assert.False(Go("FemaleSkeletal").active);
		Run("tap SkeletalCheckbox");
		Assert.True(Go("MaleSkeletal").active);
		Assert.True(Go("FemaleSkeletal").active);
	}

	[Fact]
	public void J06_SkinSlider_SetsSkinAlphaSpriteColourAndPercent ()
	{
		Scene();
		// Skin alpha on both bodies takes the slider value unchanged, and the label shows it as a
		// whole percentage, 0.4 giving 40%.
		Run("slide OpacitySlider 0.4");
		Assert.Equal(0.4f, Alpha("MaleIntegumentary"), 3);
		Assert.Equal(0.4f, Alpha("FemaleIntegumentary"), 3);
		Color c = Get<UISprite>("OpacitySlider").color;
		Assert.Equal(1f, c.r, 3);
		Assert.Equal(0.736f, c.g, 3);
		Assert.Equal("40%", Get<UILabel>("OpacityLabel").text);
	}

	[Fact]
	public void J07_AirPrint_PrintsTheTargetOnIOSAndIsRemovedOnAndroid ()
	{
		// iOS prints through the picture plugin stub, which writes the PNG under
		// DataPath/AirPrint; the second Scene is Android, where the print button must not exist at
		// all.
		Scene(RuntimePlatform.IPhonePlayer);
		Run("tap OptionsButton", "tap PrintButton");
		Assert.True(File.Exists(Path.Combine(DataPath, "AirPrint", "Target Image.png")));
		Scene();
		Assert.Null(Go("PrintButton"));
	}

	[Fact]
	public void J08_Save_HidesOptionsWritesThePngToTheGalleryAndComesBack ()
	{
		Scene(RuntimePlatform.IPhonePlayer);
		Run("tap OptionsButton", "tap SaveButton");
		Assert.False(Go("OptionsUI").active);
		// The options are hidden while the picture is taken and must be back 0.8 s later; the
		// first four bytes checked below are the PNG signature, so the saved file must be a real
		// PNG.
		Run("wait 0.8");
		Assert.Contains("alert IMAGE SAVED", Output);
		byte[] png = File.ReadAllBytes(Path.Combine(DataPath, "Target Image.png"));
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
		Assert.True(File.Exists(Path.Combine(DataPath, "Gallery", "4d Anatomy Image.png")));
		Assert.True(Go("OptionsUI").active);
	}

	[Fact]
	public void J09_EMail_OpensTheComposerOnAndroidAndEMailImageOnIOS ()
	{
		// Android builds the mail itself around a fixed path on the SD card, while iOS hands the
		// texture to the plugin stub, whose file goes to DataPath/Mail.
		Scene();
		Run("tap OptionsButton", "tap EMailButton");
		Assert.Contains("subject '4d Anatomy -> Image Target', attachment /sdcard/4D Anatomy/Target Image.png", Output);
		Assert.True(File.Exists("/sdcard/4D Anatomy/Target Image.png"));
		Scene(RuntimePlatform.IPhonePlayer);
		Run("tap OptionsButton", "tap EMailButton");
		Assert.Contains("[iOS] e-mail to test@testmail.example with " + Path.Combine(DataPath, "Mail", "Target Image.png"), Output);
	}

	[Fact]
	public void J10_MoreInfo_OpensTheHomepage ()
	{
		Scene();
		Run("tap OptionsButton", "tap MoreInfoButton");
		// OpenURL in the stub only prints the link, so the printed line is what proves the page
		// was opened.
		Assert.Contains("open URL http://www.vendor.example/products/4d-anatomy-viewer", Output);
	}

	[Fact]
	public void J11_UIFade_FadesWidgetsWhenIdleAndBringsThemBackOnAClick ()
	{
		Scene();
		// 11 s without input must fade the options button fully out; one click and a second of
		// frames bring its alpha back to 1.
		Run("wait 11");
		Assert.Equal(0f, Get<UISprite>("OptionsButton").color.a);
		Run("click 10 10", "wait 1");
		Assert.Equal(1f, Get<UISprite>("OptionsButton").color.a);
	}

	[Fact]
	public void J12_Tutorial_StepsThroughItsWindowsAndIsSkippedOnceDone ()
	{
		// a close within DebounceTime would replay the start animation, whose toggles finish the last step
		Scene(RuntimePlatform.IPhonePlayer, () => Get<StartAnimation>("AnatomyUI").DebounceTime = -1);
		Func<int, bool> shown = i => Go("TutorialWindow" + i).active;
		Assert.True(shown(0));
		Run("tap OptionsButton", "wait 1");
		Assert.False(shown(0));
		Assert.True(shown(1));
		Run("tap EMailButton");
		Assert.False(shown(1));
		Assert.True(shown(2));
		Run("found");
		Assert.False(shown(2));
		Assert.True(shown(3));
		Run("tap MaleCheckbox", "tap CloseButton");
		Assert.False(shown(3));
		Assert.True(shown(4));
		Run("tap SkeletalCheckbox");
		Assert.False(shown(4));
		// quit makes the stub host save PlayerPrefs to disk, and the next Scene must read the
		// finished tutorial from there and keep it inactive.
		Run("quit");
		Scene();
		Assert.False(Go("Tutorial").active);
	}

	[Fact]
	public void J13_StartAnimation_SwitchesButtonsOnInTurnAndReplaysAfterAShortDisable ()
	{
		Scene();
		string[] systems = { "Muscular", "Skeletal", "Circulatory", "Nervous", "Gastrointestinal", "Respiratory", "Reproductive", "Urinary", "Lymphatic" };
		// After the start animation every system checkbox is on, the skin slider stands at 0.3 and
		// ten click sounds have played.
		Assert.All(systems, s => Assert.True(Get<UICheckbox>(s + "Checkbox").isChecked));
		Assert.Equal(0.3f, Get<UISlider>("OpacitySlider").sliderValue);
		Assert.Equal(10, Count("[AudioSource AnatomyUI] plays click"));
		// An open and close quicker than DebounceTime (see J12) resets every checkbox and sets the
		// slider to 0.1, then replays the animation: 0.3 s later only Muscular, first in turn, is
		// back on, and 2.3 s later all are.
		Run("tap OptionsButton", "tap CloseButton");
		Assert.All(systems, s => Assert.False(Get<UICheckbox>(s + "Checkbox").isChecked));
		Assert.Equal(0.1f, Get<UISlider>("OpacitySlider").sliderValue);
		Run("wait 0.3");
		Assert.True(Get<UICheckbox>("MuscularCheckbox").isChecked);
		Assert.False(Get<UICheckbox>("SkeletalCheckbox").isChecked);
		Run("wait 2");
		Assert.All(systems, s => Assert.True(Get<UICheckbox>(s + "Checkbox").isChecked));
	}

	[Fact]
	public void J14_Analytics_SendsAppAndTargetEventsToTheServerAndFlurry ()
	{
		// Opening a TcpListener on port 0 lets the system pick a free loopback port, which is
		// released at once and reused for the HttpListener prefix.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		List<string> requests = new List<string>();
		// Records the path and query of every request; GetContext throws once server.Stop runs,
		// which ends the loop quietly.
		Task.Run(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext c = server.GetContext();
					lock (requests) requests.Add(c.Request.Url.PathAndQuery);
					c.Response.Close();
				}
			}
			catch (Exception) { }
		});
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// The analytics object gets the local listener as server_URL, with m_TestServer emptied,
		// before the scene starts.
		Scene(change: () => { Analytics a = Get<Analytics>("Analytics"); a.m_TestServer = ""; a.server_URL = url; });
		Assert.StartsWith(url + "file?api_user=demo_user&", Analytics.GetFileRequestURL("atlas.png"));
		Assert.EndsWith("&file_id=atlas.png", Analytics.GetFileRequestURL("atlas.png"));
		// quit makes the stub host wait up to 3 s for requests still on their way, so the listener
		// has them before it is stopped.
		Run("found", "lost", "pause", "resume", "quit");
		server.Stop();
		string all = string.Join("\n", requests);
		// Each interaction must be present, or IndexOf gives -1 and Substring throws; the text
		// before it must hold the common request prefix, while the order between interactions is
		// not checked.
		foreach (string i in new[] { "app_start", "target_acquired&target_name=AnatomyTarget", "target_lost&target_name=AnatomyTarget", "app_pause", "app_resume", "app_quit" })
			Assert.Contains("/analytics_request?api_user=demo_user&api_key=YOUR_API_KEY&tid=YOUR_TID&auid=", all.Substring(0, all.IndexOf("interaction=" + i)));
		Assert.Contains("[Flurry] logEvent TargetAcquired {Target_Name=AnatomyTarget} timed True", Output);
		Assert.Contains("[Flurry] endTimedEvent TargetAcquired", Output);
		Assert.Contains("[Flurry] logEvent App_Quit timed False", Output);
		// One launch must count one session in the preferences.
		Assert.Equal(1, PlayerPrefs.GetInt("aSessionCnt", 0));
	}

	[Fact]
	public void J15_CameraFocus_ContinuousAtStartAndTriggeredOncePerTouch ()
	{
		Scene();
		Assert.Contains("focus mode FOCUS_MODE_CONTINUOUSAUTO", Output);
		Run("touch 10 10");
		Assert.Equal(1, Count("focus mode FOCUS_MODE_TRIGGERAUTO"));
		Run("touch 10 10");
		Assert.Equal(2, Count("focus mode FOCUS_MODE_TRIGGERAUTO"));
	}

	[Fact]
	public void J16_Pinch_ScalesTheBodyAndDoubleTapRestoresIt ()
	{
		Scene();
		// A 200 pixel pinch must grow the body by a factor between 1.1 and 1.9, and a double tap
		// at 512, 384, the centre of a 1024 by 768 screen, sets the scale back to one.
		Run("found", "pinch 200");
		Assert.InRange(Go("FemaleBody").transform.localScale.x, 1.1f, 1.9f);
		Run("doubletap 512 384");
		Assert.Equal(Vector3.one, Go("FemaleBody").transform.localScale);
	}

	[Fact]
	public void J17_Drag_RotatesTheBodyAndDoubleTapResetsIt ()
	{
		Scene();
		// Dragging 100 px to the right from the centre must turn the body by more than 10 degrees,
		// towards negative y.
		Run("found", "drag 512 384 100 0");
		Assert.True(Go("FemaleBody").transform.localEulerAngles.y < -10f);
		Run("doubletap 512 384");
		Assert.Equal(Vector3.zero, Go("FemaleBody").transform.localEulerAngles);
	}

	[Fact]
	public void J18_AssignBody_ParentsMovesAndLocksTheBodies ()
	{
		GameObject body = new GameObject("Body");
		body.AddComponent<TouchRotate>();
		body.transform.localPosition = new Vector3(10, 0, 0);
		body.transform.localEulerAngles = new Vector3(0, 45, 0);
		GameObject position = new GameObject("Position");
		BodyTracking tracking = new GameObject("Tracking").AddComponent<BodyTracking>();
		// These objects are built by hand without a scene, so one Host.Frame is needed to run
		// Awake and Start on TouchRotate and BodyTracking before AssignBody.
		Host.Frame(Viewer.FrameTime);
		tracking.AssignBody(new GameObject[] { body }, position, false);
		Assert.Same(position.transform, body.transform.parent);
		Assert.Equal(Vector3.zero, body.transform.localEulerAngles);
		Assert.True(body.GetComponent<TouchRotate>().DisableRotation);
		// The body glides from x 10 to 0 over frames of Viewer.FrameTime: after 8 frames it must
		// be between 3 and 7, and after 18 it must have arrived exactly.
		for (int i = 0; i < 8; i++) Host.Frame(Viewer.FrameTime);
		Assert.InRange(body.transform.localPosition.x, 3f, 7f);
		for (int i = 0; i < 10; i++) Host.Frame(Viewer.FrameTime);
		Assert.Equal(0f, body.transform.localPosition.x);
	}

	[Fact]
	public void J19_Button3D_HoversPressesAndPlaysItsSounds ()
	{
		Scene();
		// The press and release at 984, 608 land on the male button, which is left in hover, the
		// pointer still being over it, and plays both its hover and click sounds; a click
		// elsewhere sets it back to normal.
		Run("click 984 608");
		Assert.True(Go("MaleButtonHover").active);
		Assert.False(Go("MaleButtonNormal").active);
		Assert.False(Go("MaleButtonActive").active);
		Assert.Contains("[AudioSource UISystem] plays hover", Output);
		Assert.Contains("[AudioSource UISystem] plays click", Output);
		Run("click 10 10");
		Assert.True(Go("MaleButtonNormal").active);
		Assert.False(Go("MaleButtonHover").active);
	}

	[Fact]
	public void J20_GenderButtons_SwitchModelsAndHandLayersToOnOffButtonsAndFader ()
	{
		Scene();
		Run("click 984 608");
		Assert.True(Go("MaleBody").active);
		Assert.False(Go("FemaleBody").active);
		Assert.False(Go("FemaleSkeletal").active);
		// The click at 904, 568 toggles the male skeleton, so a second click restores it.
		Run("click 904 568");
		Assert.False(Go("MaleSkeletal").active);
		Run("click 904 568");
		Assert.True(Go("MaleSkeletal").active);
		// The fader changes only the active male body, leaving the female towel at full alpha; no
		// SendMessage may go without a receiver, since the stub logs that as an error.
		Run("slide Fader 0.3");
		Assert.Equal(0.3f, Alpha("MaleIntegumentary"), 3);
		Assert.Equal(0.3f, Alpha("MaleTowel"), 3);
		Assert.Equal(1f, Alpha("FemaleTowel"));
		Assert.DoesNotContain("has no receiver", Output);
	}

	[Fact]
	public void J21_FreeCameraButton_AlternatesClickSoundsAndSendsItsUpCallback ()
	{
		Scene();
		Run("found", "click 50 50");
		Assert.True(Go("MaleBody").active);
		Run("click 50 50");
		// The button's two clicks alternate its sounds, one of each.
		Assert.Equal(1, Count("[AudioSource FreeCameraButton] plays click"));
		Assert.Equal(1, Count("[AudioSource FreeCameraButton] plays alt click"));
		// ScreenPointToRay starts the ray at the camera position plus the pixel offset, so with
		// ARCamera at x 5000 its rays miss the scene and only GUICamera can reach the button.
		Get<FreeCameraButtonBehaviour>("FreeCameraButton").m_UICamera = Get<Camera>("GUICamera");
		Go("ARCamera").transform.localPosition = new Vector3(5000, 0, -1000);
		Run("click 50 50");
		Assert.True(Go("MaleBody").active);
	}

	[Fact]
	public void J22_PrintMenu_TogglesAndPrintsMailsOrSavesTheTarget ()
	{
		Scene();
		// The click at 64, 704 opens the print menu, which hides WatermarkUI, and the same click
		// closes it again; together, the three clicks in between at x 512 must print, mail and
		// save the target through the plugin stub.
		Run("click 64 704");
		Assert.False(Go("WatermarkUI").active);
		Run("click 512 457", "click 512 329", "click 512 201");
		Assert.True(File.Exists(Path.Combine(DataPath, "AirPrint", "Target Image.png")));
		Assert.Contains("[iOS] e-mail to test@testmail.com with ", Output);
		Assert.True(File.Exists(Path.Combine(DataPath, "Photos", "unknown.png")));
		Run("click 64 704");
		Assert.True(Go("WatermarkUI").active);
	}

	[Fact]
	public void J23_SavedOption_RestoresTheCheckedChildAndSavesOnDisableAndClick ()
	{
		Scene();
		// quit writes PlayerPrefs as key, tab, value lines, so the female choice of the default
		// scene shows up as this line; the next Scene prints the restored child on a line of its
		// own, and \r is dropped so the check also holds with Windows line ends.
		Run("quit");
		Assert.Contains("NGUI State: SexGroup\tFemaleCheckbox", File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.txt")));
		Scene();
		Assert.Contains("\nFemaleCheckbox\n", Output.Replace("\r", ""));
		Run("tap OptionsButton", "tap MaleCheckbox");
		Assert.Equal("MaleCheckbox", PlayerPrefs.GetString("NGUI State: SexGroup"));
	}

	[Fact]
	public void J24_Layout_HookStickAndAutoCenterPlaceThePanels ()
	{
		Scene();
		Assert.Equal(412f, Go("WatermarkUI").transform.localPosition.x);
		Assert.Equal(new Vector3(1013, -10, 0), Go("HelpUI").transform.localPosition);
		Assert.Equal(new Vector4(100, -200, 200, 400), Get<UIPanel>("OptionsPanel").clipRange);
	}

	[Fact]
	public void J25_ImageButton_SwapsItsSpriteOnHoverAndPress ()
	{
		Scene();
		// The messages go straight to the button to check each sprite; the tap afterwards ends
		// with the press released, back on the plain sprite.
		Go("OptionsButton").SendMessage("OnHover", true);
		Assert.Equal("options_hover", Get<UISprite>("OptionsButton").spriteName);
		Go("OptionsButton").SendMessage("OnPress", true);
		Assert.Equal("options_pressed", Get<UISprite>("OptionsButton").spriteName);
		Run("tap OptionsButton");
		Assert.Equal("options", Get<UISprite>("OptionsButton").spriteName);
	}

	[Fact]
	public void J26_Resolution_PicksHDArtAbove1024AndSDAtIt ()
	{
		// A 2048 wide screen must pick the HD atlas and font, and a 768 wide portrait one the SD
		// ones.
		Scene(width: 2048, height: 1536);
		Assert.Equal("BackgroundAtlasHD", Get<UIAtlas>("BackgroundAtlas").replacement.name);
		Assert.Equal("AnatomyFontHD", Get<UIFont>("AnatomyFont_SD").replacement.name);
		Scene(width: 768, height: 1024);
		Assert.Equal("BackgroundAtlasSD", Get<UIAtlas>("BackgroundAtlas").replacement.name);
		Assert.Equal("AnatomyFontSD", Get<UIFont>("AnatomyFont_SD").replacement.name);
	}

	[Fact]
	public void J27_MyLog_KeepsTheLastLinesWithTheStackOfExceptions ()
	{
		Scene();
		// With maxLines 3, "one" has been dropped and the exception's stack follows its message;
		// LogException also recorded the exception in Host.Exceptions, which is cleared so that it
		// counts as expected here.
		Get<MyLog>("Analytics").maxLines = 3;
		Debug.Log("one");
		Debug.Log("two");
		try { throw new InvalidOperationException("boom"); } catch (Exception e) { Debug.LogException(e); }
		Host.Exceptions.Clear();
		Assert.StartsWith("[Log] : two\n[Exception] : InvalidOperationException: boom\n   at JobTests.", MyLog.myLog);
		Assert.Equal(4, MyLog.myLog.Split('\n').Length);
	}

	/// <summary>
	/// These fields are tagged for toHashtable: a plain value, a nested object whose type is given,
	/// and a list tagged with the extra true argument.
	/// </summary>
	class Part { [P31DeserializeableField("id")] public int id = 7; }
	class Order
	{
		[P31DeserializeableField("name")] public string name = "kit";
		[P31DeserializeableField("main", type = typeof(Part))] public Part main = new Part();
		[P31DeserializeableField("parts", true)] public List<Part> parts = new List<Part> { new Part(), new Part { id = 8 } };
	}

	[Fact]
	public void J28_ToHashtable_ConvertsTaggedFieldsNestedObjectsAndCollections ()
	{
		// Nested objects come back as Hashtables and the list as an ArrayList of Hashtables, ids 7
		// and 8 in list order.
		Hashtable ht = new Order().toHashtable();
		Assert.Equal("kit", ht["name"]);
		Assert.Equal(7, ((Hashtable)ht["main"])["id"]);
		Assert.Equal(new object[] { 7, 8 }, ((ArrayList)ht["parts"]).Cast<Hashtable>().Select(h => h["id"]).ToArray());
	}
}
