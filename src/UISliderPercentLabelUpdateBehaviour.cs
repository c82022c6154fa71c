/*
 * Shows the attached UISlider's value in a label as a percentage, refreshed every frame.
 */
using UnityEngine;

public class UISliderPercentLabelUpdateBehaviour : MonoBehaviour {

	public UILabel m_PercentLabel;
	
	private UISlider m_Slider;
	
	private void Start () {
		m_Slider = GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	private void Update () {
		if (m_PercentLabel != null && m_Slider != null) {
			// Example: a sliderValue of 0.25 displays 25%.
			m_PercentLabel.text = (m_Slider.sliderValue * 100).ToString() + '%';
		}
	}
}
