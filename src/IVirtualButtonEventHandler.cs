/*
 * Contract for objects notified when a virtual button is pressed or released.
 */
using UnityEngine;

public interface IVirtualButtonEventHandler
{
	void OnButtonPressed(VirtualButtonBehaviour vb);
	void OnButtonReleased(VirtualButtonBehaviour vb);
}
