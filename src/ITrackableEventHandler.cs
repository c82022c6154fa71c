/*
 * Contract for objects told when a trackable's status changes, from old to new.
 */
using UnityEngine;

public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(
		TrackableBehaviour.Status previousStatus,
		TrackableBehaviour.Status newStatus);
}
