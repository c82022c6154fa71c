/*
 * At Awake, picks an "SD" or "HD" suffix from the larger side of the screen resolution (above 1024
 * gives HD) and sets the reference atlas and font to replacements loaded from Resources, keeping
 * the originals when a load returns null.
 */
using UnityEngine;

public class Resolution : MonoBehaviour
{		
		public UIAtlas referenceAtlas;
		public UIFont referenceFont;
	
		void Awake ()
		{			
			string imageSize = "SD";
			if (Mathf.Max(Screen.currentResolution.width, Screen.currentResolution.height) > 1024)
				imageSize = "HD"; 
			
			if (referenceAtlas != null) {
				UIAtlas myAtlas = Resources.Load("Atlas/BackgroundAtlas" + imageSize, typeof(UIAtlas)) as UIAtlas;
				if (myAtlas != null) {
					referenceAtlas.replacement = myAtlas;
				}
			}
			if (referenceFont != null) {
				// Drops the name's last three characters, so a font named "TitleRef" loads
				// "Fonts/Title/TitleHD".
				string fontName = referenceFont.name.Substring(0, referenceFont.name.Length - 3);
				UIFont myFont = Resources.Load("Fonts/" + fontName + "/" + fontName + imageSize, typeof(UIFont)) as UIFont;
				if (myFont != null) {
					referenceFont.replacement = myFont;
				}
			}
		}	
}
