// Stand-in for the Prime31 Android plugins: FlurryAndroid (the Flurry analytics service) prints each
// call; EtceteraAndroid prints its alert and mail composer and copies images into a gallery folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
	public static void setUserID (string userId) { Print("setUserID " + userId); }
	public static void onStartSession (string apiKey, bool isTestMode, bool enableLogging) { Print("onStartSession " + apiKey + " " + isTestMode + " " + enableLogging); }
	public static void onEndSession () { Print("onEndSession"); }
	public static void logEvent (string eventName, bool isTimed) { Print("logEvent " + eventName + " timed " + isTimed); }
	public static void logEvent (string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		Print("logEvent " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "} timed " + isTimed);
	}
	public static void endTimedEvent (string eventName) { Print("endTimedEvent " + eventName); }
	static void Print (string call) { Console.WriteLine("[Flurry] " + call); }
}

public static class EtceteraAndroid
{
	public static void showAlert (string title, string message, string positiveButton)
	{
		Console.WriteLine("[Etcetera] alert " + title + ": " + message + " [" + positiveButton + "]");
	}

	public static void showEmailComposer (string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Console.WriteLine("[Etcetera] e-mail to '" + toAddress + "', subject '" + subject + "', attachment " + attachmentFilePath);
	}

	/// <summary>
	/// This stub copies the file into a Gallery folder under persistentDataPath and returns false
	/// on any exception; the Prime31 plugin adds the image to the device's gallery instead.
	/// </summary>
	public static bool saveImageToGallery (string pathToPhoto, string title)
	{
		string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
		try
		{
			Directory.CreateDirectory(gallery);
			File.Copy(pathToPhoto, Path.Combine(gallery, title + ".png"), true);
			Console.WriteLine("[Etcetera] saved " + pathToPhoto + " to the gallery as " + title);
			return true;
		}
		catch (Exception e)
		{
			Console.WriteLine("[Etcetera] could not save " + pathToPhoto + " to the gallery: " + e.Message);
			return false;
		}
	}
}
