/*
 * Polls the image tracker's active trackable every frame and turns each change into target-lost
 * and target-acquired analytics events. UpdateActiveTarget refreshes the current ID and name, and
 * Update compares them with the last reported pair.
 */
using System;
using UnityEngine;

public class AnalyticsForImageTargets : MonoBehaviour
{
	private DataSetTrackableBehaviour m_ActiveGenericTarget;
	private ImageTargetBehaviour m_ActiveImageTarget;
	
	/// <summary>
	/// Last reported ID and name; -1 and an empty name mean no target.
	/// </summary>
	private int m_LastActiveTargetID = -1;	
	private string m_LastActiveTargetName = string.Empty;
	
	private int m_ActiveTargetID = -1;
	private string m_ActiveTargetName = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateActiveTarget ();
		if (m_LastActiveTargetID != m_ActiveTargetID) 
		{
			// edge change m_ActiveTargetID
			if (m_LastActiveTargetID != -1 && !string.IsNullOrEmpty(m_LastActiveTargetName)) 
			{
				// The lost event for the old target is sent before the acquired event for the new
				// one.
				Analytics.SendTargetLost (m_LastActiveTargetName);
			}
			
			if (m_ActiveTargetID != -1) 
			{
				Analytics.SendTargetAcquired (m_ActiveTargetName);
				m_LastActiveTargetName = m_ActiveTargetName;
			} 
			else 
			{
				m_LastActiveTargetName = string.Empty;
			}
			
			m_LastActiveTargetID = m_ActiveTargetID;			
		}
	}
	
	void UpdateActiveTarget ()
	{
		ImageTracker imageTrackerService = (ImageTracker) TrackerManager.Instance.GetTracker(Tracker.Type.IMAGE_TRACKER);
		if (imageTrackerService == null)
		{
			// Without an image tracker, the previous state is kept unchanged.
			return;
		}
		int activeID = imageTrackerService.ActiveTrackableID;
		if (m_ActiveTargetID != activeID) 
		{
			// Reset first, so an ID missing from the active data set reads as no target and is
			// looked up again next frame.
			m_ActiveTargetID = -1;
			m_ActiveTargetName = string.Empty;			
			m_ActiveGenericTarget = null;
			m_ActiveImageTarget = null;
			
			if (-1 != activeID)
			{
				DataSet activeDataSet = imageTrackerService.GetActiveDataSet();
				if( activeDataSet != null 
					&& activeDataSet.TryGetTrackableByID(activeID, out m_ActiveGenericTarget))
				{
					m_ActiveTargetID = activeID;
					m_ActiveTargetName = m_ActiveGenericTarget.TrackableName;
					if (m_ActiveGenericTarget is ImageTargetBehaviour)
					{
						m_ActiveImageTarget = (ImageTargetBehaviour) m_ActiveGenericTarget;
					}
					else if (m_ActiveGenericTarget is MultiTargetBehaviour)
					{
						Debug.Log ("MultiTarget detected, but we shouldn't have any for this project!" + "\nName is: " + m_ActiveTargetName);
					}
				}
			}
		}
	}
}
