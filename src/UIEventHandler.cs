/*
 * Base component whose subclasses receive a UI element's events through HandleEvent.
 */
using UnityEngine;

public abstract class UIEventHandler : MonoBehaviour {
    public abstract void HandleEvent(UIElement sender, UIEventType ev);
}
