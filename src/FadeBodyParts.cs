using UnityEngine;

/// <summary>
/// On the fader slider: ToggleModelGender hands it the skin and towel of the active model, and the
/// slider's value sets the alpha of their materials.
/// </summary>
[RequireComponent(typeof(UISlider))]
public class FadeBodyParts : MonoBehaviour
{
		private GameObject[] bodyParts;
		
		public void SetBodyParts (GameObject[] parts)
		{
			bodyParts = parts;
		}
		
		void OnSliderChange (float val)
		{
			if(bodyParts == null)
				return;
			
			foreach(GameObject part in bodyParts)
			{
				if(part == null)
					continue;
				
				foreach(Renderer rend in part.GetComponentsInChildren<Renderer>(true))
				{
					Color col = rend.material.color;
					col.a = val;
					rend.material.color = col;
				}
			}
		}
}
