/*
 * Captures Unity log messages into a bounded queue and rebuilds one newline-joined string from it,
 * setting m_Dirty so a reader knows to refresh. The queue and the string are static, so all
 * instances share them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyLog : MonoBehaviour {
	public static bool m_Dirty;
	public static string myLog;
	private static Queue myLogQueue = new Queue();
	public int maxLines = 90; 

	public static void Log( string logString ) {
		Debug.Log( logString );
	}
	
	void OnEnable() {
		Application.RegisterLogCallback(HandleLog);
	}
	
	void OnDisable() {
		Application.RegisterLogCallback(null);
	}
	
	void HandleLog(string logString, string stackTrace, LogType type) {
		string newString = "[" + type + "] : " ;
		newString += logString ;
		myLogQueue.Enqueue(newString);
		if (type == LogType.Exception) {
			myLogQueue.Enqueue(stackTrace);
		}
		// Example: with maxLines at 90, the 91st entry drops the oldest, and an exception's stack
		// trace counts as an entry of its own.
		while (myLogQueue.Count > maxLines) {
			myLogQueue.Dequeue();
		}
		myLog = string.Empty;
		foreach (string s in myLogQueue) {
			myLog += s + "\n";
		}
		m_Dirty = true;
	}
}
