/*
 * Checks single rules of the viewer's scripts, in one of two ways. Most tests load the full viewer
 * scene through the inherited Scene helper, drive it with text commands such as taps, clicks,
 * pinches and pauses, and then check objects, prefs, folders or printed output. The rest call
 * Standalone to reset the engine, build bare objects with the Make, Panel, Stick and Hook helpers,
 * and call Frame once so the components act. Standalone must come before any object is built,
 * because the reset clears the host, and Frame must come after every field is set.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The rules, branches and guards that the jobs rest on.
public class RuleTests : ViewerTest
{
	[Fact]
	public void OptionsPanel_ClosingWhileOpeningReplacesTheRunningTween ()
	{
		Scene();
		// The close tap lands 0.2 s into opening, and the extra second lets any tween finish
		// before the position is read.
		Run("tap OptionsButton", "wait 0.2", "tap CloseButton", "wait 1");
		Assert.Equal(-32f, Go("OptionsUI").transform.localPosition.x);
	}

	[Fact]
	public void Manager_IgnoresSettingsButtonsWhileClosedAndHidesBodiesWhenNoneIsDetected ()
	{
		Scene(RuntimePlatform.IPhonePlayer);
		// On iPhone, after detection, none of these settings buttons may act while the options
		// panel is closed.
		Run("found", "tap PrintButton", "tap SaveButton", "tap EMailButton", "tap MoreInfoButton", "tap MaleCheckbox");
		// Neither the print nor the mail folder may appear under the test's own data folder, which
		// Dispose deletes afterwards.
		Assert.False(Directory.Exists(Path.Combine(DataPath, "AirPrint")) || Directory.Exists(Path.Combine(DataPath, "Mail")));
		Assert.True(Go("OptionsUI").active);
		Assert.DoesNotContain("open URL", Output);
		Assert.False(Go("MaleBody").active);
		// Once options are open, a click away from the buttons brings up the female body, so a
		// body is shown by default.
		Run("tap OptionsButton", "click 50 50");
		Assert.True(Go("FemaleBody").active);
		// With detection lost, choosing male still checks the box but shows no body until the next
		// "found".
		Run("lost", "tap MaleCheckbox");
		Assert.False(Go("MaleBody").active);
		Assert.False(Go("FemaleBody").active);
		Assert.True(Get<UICheckbox>("MaleCheckbox").isChecked);
		Run("found");
		Assert.True(Go("MaleBody").active);
	}

	[Fact]
	public void Manager_TracksTheAnatomyUIOnlyWhileItIsTheRecordedSet ()
	{
		// The change runs on the built scene before it wakes, so the scripts start with the
		// options panel already hidden.
		Scene(change: () => Go("OptionsUI").active = false);
		Assert.False(Go("AnatomyUI").active);
		Run("found");
		Assert.True(Go("AnatomyUI").active);
		// The 31-second wait after "lost" is what lets the anatomy UI be hidden.
		Run("lost", "wait 31");
		Assert.False(Go("AnatomyUI").active);
	}

	[Fact]
	public void Tutorial_IgnoresGenderAndSystemStepsTakenOutOfOrder ()
	{
		Scene(RuntimePlatform.IPhonePlayer);
		Run("tap OptionsButton", "tap MaleCheckbox", "tap SkeletalCheckbox", "found");
		Assert.True(Go("TutorialWindow3").active);
		// Steps taken before their turn leave the completion pref empty.
		Assert.Equal("", PlayerPrefs.GetString("instructionDone"));
	}

	[Fact]
	public void StartAnimation_StaysFinishedBetweenDebounceAndRestartDelayAndReplaysAfterIt ()
	{
		// The negative debounce is set before the scene wakes, so the first close is not
		// swallowed.
		Scene(change: () => Get<StartAnimation>("AnatomyUI").DebounceTime = -1);
		Run("tap OptionsButton", "tap CloseButton");
		Assert.True(Get<UICheckbox>("MuscularCheckbox").isChecked);
		// With no restart delay the next close replays the start animation, which unchecks the
		// muscular box again.
		Get<StartAnimation>("AnatomyUI").RestartDelay = 0;
		Run("tap OptionsButton", "tap CloseButton");
		Assert.False(Get<UICheckbox>("MuscularCheckbox").isChecked);
	}

	[Fact]
	public void GenderSwitch_BodyTypeToggleFlipsAndRoutingGoesByName ()
	{
		Scene();
		// Two clicks on the same spot switch the body from male to female, so the toggle flips
		// each time.
		Run("click 984 548");
		Assert.True(Go("MaleBody").active);
		Run("click 984 548");
		Assert.True(Go("FemaleBody").active);
		Assert.False(Go("MaleBody").active);
		// After the rename, a click at the male button's spot no longer shows the male body,
		// because routing goes by the object's name.
		Go("MaleButton").name = "Male";
		Run("click 984 608");
		Assert.False(Go("MaleBody").active);
	}

	[Fact]
	public void Button3D_IgnoresTheMouseOutsideItsClipRegion ()
	{
		Scene();
		// Moving the clip region far off to the left puts the click at 984 608 outside it, so the
		// button keeps its normal look.
		Go("ButtonsClipRegion").transform.localPosition = new Vector3(-2000, 0, 50);
		Run("click 984 608");
		Assert.True(Go("MaleButtonNormal").active);
		Assert.False(Go("MaleBody").active);
	}

	[Fact]
	public void Pinch_ClampsTheScaleToItsLimits ()
	{
		Scene();
		// A 2000 pinch would grow the body far past its limit, so the scale stops at 2; four
		// pinches of -150 then bring it down to 0.5.
		Run("found", "pinch 2000");
		Assert.Equal(2f, Go("FemaleBody").transform.localScale.x);
		Run("pinch -150", "pinch -150", "pinch -150", "pinch -150");
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), Go("FemaleBody").transform.localScale);
	}

	[Fact]
	public void Drag_RotatesOnlyAnUnlockedBodyTaggedBody ()
	{
		Scene();
		// The drag starting at x 100, the drag on the untagged body and the drag with rotation
		// disabled must all leave the angles at zero.
		Run("found", "drag 100 384 100 0");
		Go("FemaleBody").tag = "Untagged";
		Run("drag 512 384 100 0");
		Go("FemaleBody").tag = "Body";
		Get<TouchRotate>("FemaleBody").DisableRotation = true;
		Run("drag 512 384 100 0");
		Assert.Equal(Vector3.zero, Go("FemaleBody").transform.localEulerAngles);
	}

	[Fact]
	public void Analytics_UsesTheTestServerOnlyForAnIPAndHonoursTheCarrierSetting ()
	{
		// Reachability is set before the scene loads, so analytics sends on start.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Scene(change: () => { Analytics a = Get<Analytics>("Analytics"); a.m_VerboseLogging = a.m_FakeSend = true; });
		// Removing "\r" makes the "\n" before the URL match whatever line ending the output uses.
		Assert.Contains("\nhttp://127.0.0.1:8080/analytics_request?api_user=", Output.Replace("\r", ""));
		ClearOutput();
		// With a host name instead of an IP as the test server, the request goes to the public
		// endpoint.
		Scene(change: () => { Analytics a = Get<Analytics>("Analytics"); a.m_VerboseLogging = a.m_FakeSend = true; a.m_TestServer = "localhost"; });
		Assert.Contains("\nhttp://analytics.example:46570/v0.2/analytics_request?api_user=", Output.Replace("\r", ""));
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		// Carrier data still counts as connectivity, so only the carrier setting can stop the
		// pause request.
		Assert.True(Analytics.HaveInternetConnectivity());
		Get<Analytics>("Analytics").m_AllowCarrierDataNetworkUsage = false;
		ClearOutput();
		Run("pause");
		Assert.DoesNotContain("analytics_request", Output);
	}

	[Fact]
	public void Analytics_CountsANewSessionOnlyAfterALongPause ()
	{
		Scene();
		// A short pause between resumes does not count as a new session, so the count stays at 1.
		Run("resume", "pause", "resume");
		Assert.Equal(1, PlayerPrefs.GetInt("aSessionCnt", 0));
		// With zero minutes allowed, any pause counts as a quit, so the next resume makes the
		// count 2.
		Get<Analytics>("Analytics").m_MinutesBeforeAssumingAppWasQuit = 0;
		Run("pause", "resume");
		Assert.Equal(2, PlayerPrefs.GetInt("aSessionCnt", 0));
	}

	[Fact]
	public void SavedOption_RestoresAndSavesASingleCheckbox ()
	{
		Standalone();
		// The pref key is built from the object's name, "Sound".
		PlayerPrefs.SetString("NGUI State: Sound", "true");
		GameObject go = Make("Sound");
		UICheckbox checkbox = go.AddComponent<UICheckbox>();
		go.AddComponent<UISavedOption>();
		Frame();
		Assert.True(checkbox.isChecked);
		checkbox.isChecked = false;
		// Turning the object off is what writes the checkbox state back to prefs.
		go.active = false;
		Assert.Equal("false", PlayerPrefs.GetString("NGUI State: Sound"));
	}

	[Fact]
	public void UIStick_SticksToClippedPanelsPlainContainersOrTheScreen ()
	{
		Standalone();
		// The screen is 1024 by 768, so each target is a clipped panel, a plain object scaled to
		// 400 by 300, the screen itself (null container) or an unclipped panel.
		UIPanel clipped = Panel(Make("Clipped"), UIDrawCall.Clipping.SoftClip, new Vector4(0, 0, 400, 300));
		UIStick bottom = Stick(Make("Bottom", 5, 7, 20, 10), clipped.transform, UIAnchor.Side.Bottom, 10);
		UIStick left = Stick(Make("Left", 5, 7, 20, 10), Make("Plain", 100, 50, 400, 300).transform, UIAnchor.Side.Left, 0);
		left.forceCenter = true;
		UIStick center = Stick(Make("Center", 5, 7, 20, 10), null, UIAnchor.Side.Center, 10);
		UIStick idle = Stick(Make("Idle", 5, 7), Panel(Make("Unclipped"), UIDrawCall.Clipping.None, Vector4.zero).transform, UIAnchor.Side.Center, 0);
		UIPanel grow = Panel(Make("Grow"), UIDrawCall.Clipping.SoftClip, new Vector4(0, 0, 100, 50));
		Stick(grow.gameObject, null, UIAnchor.Side.TopRight, 0).alterSizeInsteadOfPosition = true;
		Frame();
		Assert.Equal(new Vector3(5, -280, 0), bottom.transform.localPosition);
		Assert.Equal(new Vector3(100, -195, 0), left.transform.localPosition);
		Assert.Equal(new Vector3(502, -379, 0), center.transform.localPosition);
		// A stick on an unclipped panel leaves its object where Make put it.
		Assert.Equal(new Vector3(5, 7, 0), idle.transform.localPosition);
		// The grow panel keeps its height of 50 and takes the full screen width of 1024 instead of
		// moving.
		Assert.Equal(new Vector4(0, 0, 1024, 50), grow.clipRange);
	}

	[Fact]
	public void UIHook_CopiesFromItsSourceToItsTargetParameter ()
	{
		Standalone();
		// The source's y scale is 3, which the Scale hook reads.
		UIPanel source = Panel(Make("Source", 0, 0, 1, 3), UIDrawCall.Clipping.SoftClip, new Vector4(0, 0, 0.7f, 0));
		UIHook none = Hook(Make("None", 9), null, UIHook.Param.LocalPosX, UIHook.Param.LocalPosX, 2, 1);
		UIHook panel = Hook(Make("Panel"), source.transform, UIHook.Param.PanelW, UIHook.Param.PanelH, 1, 0);
		Panel(panel.gameObject, UIDrawCall.Clipping.SoftClip, new Vector4(0, 0, 10, 10));
		// The source's y scale 3, times 2, plus 1, gives the z position of 7 asserted below.
		UIHook scale = Hook(Make("Scale"), source.transform, UIHook.Param.LocalScaleY, UIHook.Param.LocalPosZ, 2, 1);
		UIHook slider = Hook(Make("Slider"), null, UIHook.Param.ScreenH, UIHook.Param.UISliderH, 0.5f, 0);
		slider.gameObject.AddComponent<UISlider>();
		BoxCollider box = slider.gameObject.AddComponent<BoxCollider>();
		Frame();
		// With no source to read, the None hook leaves x at 9.
		Assert.Equal(9f, none.transform.localPosition.x);
		Assert.Equal(new Vector4(0, 0, 10, 1), panel.GetComponent<UIPanel>().clipRange);
		Assert.Equal(7f, scale.transform.localPosition.z);
		// The screen height of 768 times 0.5 gives 384, which also becomes the collider's height,
		// centred at half of that, 192.
		Assert.Equal(384f, slider.GetComponent<UISlider>().fullSize.y);
		Assert.Equal(new Vector3(1, 384, 1), box.size);
		Assert.Equal(new Vector3(0, 192, 0), box.center);
	}

	/// <summary>
	/// Stores the width difference that UIPanelAutoSetCenter sends, so the test can read it
	/// afterwards.
	/// </summary>
	class MinWidthReceiver : MonoBehaviour
	{
		public float shortfall;
		void OnMinWidth (float difference) { shortfall = difference; }
	}

	[Fact]
	public void AutoSetCenter_CentresClippedPanelsAndSendsTheMinimumWidthShortfall ()
	{
		Standalone();
		MinWidthReceiver receiver = Make("Receiver").AddComponent<MinWidthReceiver>();
		UIPanel clipped = Panel(Make("Clipped"), UIDrawCall.Clipping.SoftClip, new Vector4(0, 0, 150, 100));
		UIPanelAutoSetCenter center = clipped.gameObject.AddComponent<UIPanelAutoSetCenter>();
		center.minWidth = 200;
		center.minWidthEventReceiver = receiver.gameObject;
		UIPanel plain = Panel(Make("Plain"), UIDrawCall.Clipping.None, new Vector4(1, 2, 300, 100));
		plain.gameObject.AddComponent<UIPanelAutoSetCenter>().minWidth = 200;
		Frame();
		// A width of 150 against a minimum of 200 gives a shortfall of -50.
		Assert.Equal(-50f, receiver.shortfall);
		// The width is raised to 200, and the centre becomes 75, -50: half the first width of 150,
		// and minus half the height of 100.
		Assert.Equal(new Vector4(75, -50, 200, 100), clipped.clipRange);
		// A panel without clipping keeps its range unchanged.
		Assert.Equal(new Vector4(1, 2, 300, 100), plain.clipRange);
	}

	void Standalone ()
	{
		// Clears the previous scene, then fixes the screen size that the screen-based results
		// above depend on.
		Host.Reset();
		Screen.width = 1024;
		Screen.height = 768;
		// Points saved data at the test's own folder, which Dispose deletes afterwards.
		Application.persistentDataPath = DataPath;
	}

	/// <summary>
	/// Advances the engine by one viewer frame, so the components run their update once.
	/// </summary>
	static void Frame () { Host.Frame(Viewer.FrameTime); }

	/// <summary>
	/// Uses width and height as the local scale, which the stick and hook scripts read as the
	/// object's size.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, float width = 1, float height = 1)
	{
		GameObject go = new GameObject(name);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(width, height, 1);
		return go;
	}

	static UIPanel Panel (GameObject go, UIDrawCall.Clipping clipping, Vector4 clipRange)
	{
		UIPanel panel = go.AddComponent<UIPanel>();
		panel.clipping = clipping;
		panel.clipRange = clipRange;
		return panel;
	}

	static UIStick Stick (GameObject go, Transform container, UIAnchor.Side side, int padding)
	{
		UIStick stick = go.AddComponent<UIStick>();
		stick.container = container;
		stick.side = side;
		// Uses the same padding on all four sides.
		stick.padding = new RectOffset(padding, padding, padding, padding);
		return stick;
	}

	/// <summary>
	/// Copies the from parameter of hookTo, times multiplier plus offset, into the to parameter of
	/// this object.
	/// </summary>
	static UIHook Hook (GameObject go, Transform hookTo, UIHook.Param from, UIHook.Param to, float multiplier, float offset)
	{
		UIHook hook = go.AddComponent<UIHook>();
		hook.hookTo = hookTo;
		hook.hookToParam = from;
		hook.localParamToChange = to;
		hook.multiplier = multiplier;
		hook.offset = offset;
		return hook;
	}
}
