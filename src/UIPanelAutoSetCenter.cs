using UnityEngine;

/// <summary>
/// Keeps a clipped panel's clip range centered on its size and enforces a minimum width.
/// </summary>

[ExecuteInEditMode]
public class UIPanelAutoSetCenter : MonoBehaviour
{
	private UIPanel panel;
	
	public int minWidth=0;
	public GameObject minWidthEventReceiver;
	public string minWidthEventMethod = "OnMinWidth";
	
	private void OnEnable ()
	{
		panel = GetComponent<UIPanel>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( (panel != null && panel.clipping != UIDrawCall.Clipping.None))
		{
			// Example: a 200 by 100 clip gets centre (100, -50), so the clip area starts at the
			// panel's origin.
			panel.clipRange = new Vector4(panel.clipRange[2] * 0.5f,-panel.clipRange[3]*0.5f, panel.clipRange[2],panel.clipRange[3]);
		}
		
		if(panel != null && panel.clipRange[2] < minWidth){
			
			// The receiver gets a negative shortfall; width 150 with minWidth 200 sends -50.
			Vector4 cr = panel.clipRange;
			
			//notify the difference from minWidth.
			if (minWidthEventReceiver != null)
				minWidthEventReceiver.SendMessage(minWidthEventMethod, cr[2] - minWidth, SendMessageOptions.DontRequireReceiver);
			
			// The centre still reflects the narrower width until the next Update recentres it.
			cr[2] = minWidth;
			panel.clipRange = cr;
		}
		
		
	}
	
}
