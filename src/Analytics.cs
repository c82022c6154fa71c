/*
 * Reports app lifecycle and image-target events to an HTTP analytics server as GET requests, and
 * mirrors them to FlurryAndroid session and event calls. Awake stores the instance in a static
 * field that the static senders use. Start then picks the per-platform key, loads or creates the
 * persistent device ID and session count, builds the request URLs and sends the startup report.
 * Pause and resume end and restart sessions, and a pause at least
 * m_MinutesBeforeAssumingAppWasQuit long counts as a new session. Each request is checked for
 * connectivity first and then sent from a coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class Analytics : MonoBehaviour
{
	public string server_URL = "http://analytics.example:46570/v0.2/";
	public string api_key = "YOUR_API_KEY";
	public string api_user = "demo_user";
	public string tid = "YOUR_TID";

	public bool m_AllowCarrierDataNetworkUsage = true;
	public string m_TestServer = string.Empty;
	public bool m_VerboseLogging = false;
	/// <summary>
	/// Pause length after which a resume counts as a new session; the default of 5 means 300
	/// seconds.
	/// </summary>
	public float m_MinutesBeforeAssumingAppWasQuit = 5;
	/// <summary>
	/// When true, requests are built and optionally logged but no network request is made.
	/// </summary>
	public bool m_FakeSend = false;
	
	/// <summary>
	/// Unix epoch, used to turn the current time into the seconds-based timestamp on each URL.
	/// </summary>
	DateTime m_Epoch = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
	public string FlurryiOSApiKey;
	public string FlurryAndroidApiKey;
	private string FlurryAPIKey;
	string	m_AUID;
	string	m_AnalyticsURL;
	string	m_FileServerURL;
	int 	m_SessionCnt;
	
	DateTime m_SuspendTime = new DateTime();
	
	static Analytics m_Instance;
	
	void Awake()
	{
		// The static senders reach the component through this field; before Awake they do nothing,
		// and a later Analytics replaces it.
		m_Instance = this;
	}
	void Start()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			FlurryAPIKey = FlurryAndroidApiKey;
		}
		else
		{
			FlurryAPIKey = FlurryiOSApiKey;
		}
		
		
		// Must run before SendStartup, because it builds m_AnalyticsURL, which the startup request
		// is appended to.
		InitServerConnectionInfo ();
		SendStartup ();
	}

	void OnEnable ()
	{
		
	}
	
	void Update ()
	{
	}
	
	void OnApplicationPause(bool paused)
	{   
		if (paused) {
			// Recorded so the resume branch can measure how long the app was away.
			m_SuspendTime = DateTime.UtcNow;
			SendAnalyticsRequest ("&interaction=app_pause");
			FlurryLogEvent ("App_Paused", false);
			FlurryStartEndAndroid (false);
		} 
		else 
		{
			// m_SuspendTime still equals DateTime.MinValue if no pause was seen. Example: with the
			// 5-minute default, a resume after 400 seconds starts a new session.
			if (m_SuspendTime != DateTime.MinValue && (DateTime.UtcNow - m_SuspendTime).TotalSeconds >= (m_MinutesBeforeAssumingAppWasQuit * 60)) 
			{
				m_SessionCnt++;
				// As in InitServerConnectionInfo, the stored count stays one above the current
				// session, ready for the next launch.
				PlayerPrefs.SetInt ("aSessionCnt", m_SessionCnt + 1);
				PlayerPrefs.Save ();
				// The session count is part of every URL, so the URLs are rebuilt.
				RecomputeTargetURLs ();
			}
			SendAnalyticsRequest ("&interaction=app_resume");
			FlurryStartEndAndroid (true);
			FlurryLogEvent("App_Resume",false);
		}
	}

	void OnApplicationQuit ()
	{
		SendAnalyticsRequest ("&interaction=app_quit");
		FlurryLogEvent ("App_Quit", false);
		FlurryStartEndAndroid (false);
	}

	void	InitFlurry()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("interaction", "AppStart");
		dict.Add ("device_model", SystemInfo.deviceModel);
		dict.Add ("operating_system", SystemInfo.operatingSystem);
		dict.Add ("processor_count", SystemInfo.processorCount.ToString ());
		dict.Add ("processor_type", SystemInfo.processorType);
		dict.Add ("system_memory_size", SystemInfo.systemMemorySize.ToString ());
		dict.Add ("graphics_memory_size", SystemInfo.graphicsMemorySize.ToString ());
		dict.Add ("graphics_device_name", SystemInfo.graphicsDeviceName);
		
		FlurryAndroid.setUserID(m_AUID);
		FlurryAndroid.onStartSession(FlurryAPIKey,false,false);
		FlurryLogEventParameters("AppStart",dict,false);
		Debug.Log("Flurry Started");
		
	}
	void InitServerConnectionInfo ()
	{
		m_AUID = PlayerPrefs.GetString ("aUID");
		if (string.IsNullOrEmpty (m_AUID)) 
		{
			// Created once and persisted, so later launches reuse the same ID.
			m_AUID = SystemInfo.deviceUniqueIdentifier;
			PlayerPrefs.SetString ("aUID", m_AUID);
		}
		
		// Example: a stored 3 makes this launch session 3 and saves 4.
		m_SessionCnt = PlayerPrefs.GetInt ("aSessionCnt", 0);
		PlayerPrefs.SetInt ("aSessionCnt", m_SessionCnt + 1);
		PlayerPrefs.Save ();
		
		// InitFlurry passes m_AUID as the user ID, so it runs after the ID is loaded.
		InitFlurry();
		
		RecomputeTargetURLs ();
	}
	
	void RecomputeTargetURLs ()
	{
		// Values are concatenated without escaping, and m_SessionCnt is the current session
		// number.
		string auth_part = "?api_user=" + this.api_user + "&api_key=" + this.api_key + "&tid=" + this.tid + "&auid=" + m_AUID + "&session_cnt=" + m_SessionCnt;
		if (!string.IsNullOrEmpty (m_TestServer) && IsIP(m_TestServer)) 
		{			
			m_AnalyticsURL = "http://" + m_TestServer + ":8080/analytics_request" + auth_part;			
			m_FileServerURL = "http://" + m_TestServer + ":8080/file" + auth_part;
		} 
		else 
		{
			m_AnalyticsURL = this.server_URL + "analytics_request" + auth_part;
			m_FileServerURL = this.server_URL + "file" + auth_part;
		}
	}
	
	bool IsIP (string IP)
	{
	    return Regex.IsMatch (IP, @"\b((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$\b");
	}
	
	// Assumes the full analytics request is prewritten, with no unescaped 'params' that need to be added to the GET url request.
	public static void SendAnalyticsRequest (string _params)
	{
		// Requests made before Awake, or with no instance, are dropped silently.
		if(null != m_Instance)
		{
			m_Instance._Send (m_Instance.m_AnalyticsURL, _params);
		}
	}
	
	public static bool HaveInternetConnectivity ()
	{
		switch (Application.internetReachability)
		{
		case NetworkReachability.NotReachable:
			return false;
		case NetworkReachability.ReachableViaCarrierDataNetwork:	
			// With no instance present, carrier data is allowed.
			if (m_Instance != null && m_Instance.m_AllowCarrierDataNetworkUsage == false)
			{
				return false;
			}
			return true;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			return true;
		default:
			return false;
		}
	}
	
	void _Send (string baseURL, string _params)
	{		
		if (HaveInternetConnectivity ())
		{
			// Invalidate request from cache.
			string time_stamp = ((UInt32)(DateTime.UtcNow - m_Epoch).TotalSeconds).ToString ();			
			// The timestamp comes straight after the auth query, so callers pass _params that
			// begin with '&'.
			string target_url = baseURL + "&timestamp=" + time_stamp + _params;					
			StartCoroutine (__Send (target_url));
		}
	}
	
	private IEnumerator __Send (string url)
	{
		if (m_VerboseLogging) 
		{
			MyLog.Log(url) ;
		}
		// Exits after the optional URL log, before any download starts.
		if (m_FakeSend) 
		{
			yield break;
		}
		
		// Start a download of the given URL
		WWW www = new WWW (url);
		// Yields until the download finishes; only the error is checked, and the response body is
		// never read.
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) 
		{
			if (m_VerboseLogging) 
			{
				MyLog.Log("Error sending request: " + url + "\n  error:" + www.error);
			} 
			else 
			{
				MyLog.Log("Error Sending request: " + www.error);
			}
		}
	}
	
	void SendStartup ()
	{
		// Free-text device fields are URL-escaped, while numeric ones are appended as they are.
		SendAnalyticsRequest ("&interaction=app_start" + "&device_model=" + WWW.EscapeURL (SystemInfo.deviceModel) + "&operating_system=" + WWW.EscapeURL (SystemInfo.operatingSystem) + "&processor_count=" + 
			SystemInfo.processorCount.ToString () + "&processor_type=" + WWW.EscapeURL (SystemInfo.processorType) + "&system_memory_size=" + SystemInfo.systemMemorySize.ToString () + "&graphics_memory_size=" +
			SystemInfo.graphicsMemorySize.ToString () + "&graphics_device_name=" + WWW.EscapeURL (SystemInfo.graphicsDeviceName));
		
	}
	
	public static void SendTargetAcquired (string targetName)
	{
		SendAnalyticsRequest ("&interaction=target_acquired" + "&target_name=" + WWW.EscapeURL(targetName));
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("Target_Name", targetName);
		
		// Logged as a timed event, which SendTargetLost ends under the same name.
		FlurryAndroid.logEvent("TargetAcquired",dict,true);
	}
	
	public static void SendTargetLost (string targetName)
	{
		SendAnalyticsRequest ("&interaction=target_lost" + "&target_name=" + WWW.EscapeURL(targetName));
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("Target_Name", targetName);
		FlurryAndroid.endTimedEvent("TargetAcquired");
	}
	
	public static string GetFileRequestURL (string filename)
	{
		if (null != m_Instance)
		{
			// Uses the same seconds-since-epoch timestamp as _Send, so each call gives a fresh
			// URL; it depends on RecomputeTargetURLs having run.
			string time_stamp = ((UInt32)(DateTime.UtcNow - m_Instance.m_Epoch).TotalSeconds).ToString ();
			string url = m_Instance.m_FileServerURL + "&timestamp=" + time_stamp + "&file_id=" + WWW.EscapeURL(filename);
			return url;
		}
		return string.Empty;
	}
	
	public void FlurryLogEvent(string EventName, bool TimedEvent)
	{
		FlurryAndroid.logEvent(EventName,TimedEvent);
	}
	
	public void FlurryEndTimedEvent(string EventName)
	{
		FlurryAndroid.endTimedEvent(EventName);
	}
	
	public void FlurryLogEventParameters(string EventName, Dictionary<string, string> dict,bool TimedEvent)
	{
		FlurryAndroid.logEvent(EventName,dict,TimedEvent);
	}
	
	public void FlurryEndTimedEventWithParams(string EventName, Dictionary<string, string> dict)
	{
		FlurryAndroid.endTimedEvent(EventName);
	}
	
	/// <summary>
	/// True starts a session with FlurryAPIKey and false ends the current one; pause and quit pass
	/// false, and resume passes true.
	/// </summary>
	public void FlurryStartEndAndroid(bool startSession)
	{
		if(startSession){
			FlurryAndroid.onStartSession(FlurryAPIKey,false,false);
			Debug.Log("Flurry Start Session ");
		}else{
			FlurryAndroid.onEndSession();
			Debug.Log("Flurry End Session ");
		}
	}
}
