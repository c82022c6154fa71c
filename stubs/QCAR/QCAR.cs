// Stand-in for the QCAR (Vuforia) tracker: trackables, the image tracker, its data set and the device
// camera. Nothing tracks here: the host sets a trackable's status, and the handlers and the tracker follow.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrackableBehaviour : MonoBehaviour
{
	public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED }

	public string TrackableName;
	public int ID;
	public Status CurrentStatus = Status.UNKNOWN;
	List<ITrackableEventHandler> mHandlers = new List<ITrackableEventHandler>();

	public void RegisterTrackableEventHandler (ITrackableEventHandler handler) { mHandlers.Add(handler); }

	// Host side: what the tracker does when it finds or loses the target.
	public void SetStatus (Status newStatus)
	{
		Status previous = CurrentStatus;
		CurrentStatus = newStatus;
		foreach (ITrackableEventHandler handler in mHandlers.ToArray()) handler.OnTrackableStateChanged(previous, newStatus);
	}
}

public class DataSetTrackableBehaviour : TrackableBehaviour { }
public class ImageTargetBehaviour : DataSetTrackableBehaviour { }
public class MultiTargetBehaviour : DataSetTrackableBehaviour { }
public class VirtualButtonBehaviour : MonoBehaviour { }

public class Tracker
{
	public enum Type { IMAGE_TRACKER, MARKER_TRACKER }
}

public class DataSet
{
	public bool TryGetTrackableByID (int id, out DataSetTrackableBehaviour trackable)
	{
		trackable = Object.FindSceneObjectsOfType(typeof(DataSetTrackableBehaviour)).Cast<DataSetTrackableBehaviour>().FirstOrDefault(t => t.ID == id);
		return trackable != null;
	}
}

public class ImageTracker : Tracker
{
	DataSet mDataSet = new DataSet();

	// The ID of the target that is detected or tracked now, else -1.
	public int ActiveTrackableID
	{
		get
		{
			TrackableBehaviour t = Object.FindSceneObjectsOfType(typeof(DataSetTrackableBehaviour)).Cast<TrackableBehaviour>()
				.FirstOrDefault(x => x.CurrentStatus == TrackableBehaviour.Status.DETECTED || x.CurrentStatus == TrackableBehaviour.Status.TRACKED);
			return t != null ? t.ID : -1;
		}
	}
	public DataSet GetActiveDataSet () { return mDataSet; }
}

public class TrackerManager
{
	public static readonly TrackerManager Instance = new TrackerManager();
	ImageTracker mImageTracker = new ImageTracker();
	public Tracker GetTracker (Tracker.Type type) { return type == Tracker.Type.IMAGE_TRACKER ? mImageTracker : null; }
}

public class CameraDevice
{
	public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }

	public static readonly CameraDevice Instance = new CameraDevice();
	public FocusMode Mode;

	public bool SetFocusMode (FocusMode mode)
	{
		Mode = mode;
		System.Console.WriteLine("[CameraDevice] focus mode " + mode);
		return true;
	}
}
