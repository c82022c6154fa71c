using UnityEngine;

/// <summary>
/// The handler of an on/off layer button: ToggleModelGender hands it the layer of the active model,
/// and MouseUp shows or hides it.
/// </summary>
public class ToggleBodyParts : UIEventHandler
{
		private GameObject[] bodyParts;
		
		public void SetBodyParts (GameObject[] parts)
		{
			bodyParts = parts;
		}
		
		public override void HandleEvent(UIElement sender, UIEventType ev) 
		{
			if(ev == UIEventType.MouseUp && bodyParts != null)
			{
				foreach(GameObject part in bodyParts)
				{
					if(part != null)
						Util.SetActiveRecursively(part.transform, !part.active);
				}
			}
		}
}
