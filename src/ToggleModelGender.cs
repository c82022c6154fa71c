/*
 * Switches the anatomy display between a male and a female model on MouseUp from buttons named
 * FemaleButton or MaleButton, or BodyTypeToggle, which flips the current choice. Start packs the
 * layer fields into three parallel arrays in one shared order, so index i of onOffButtons belongs
 * with index i of each body-part array. A switch activates the chosen model's root, integumentary
 * layer and towel, deactivates the other model's hierarchy, and sends the chosen model's layers
 * through SetBodyParts to each on/off button and to the fader. activeModel holds the last model
 * shown.
 */
using UnityEngine;

public class ToggleModelGender : UIEventHandler
{
		public GameObject maleObject;
		public GameObject femaleObject;
		public GameObject maleIntegumentaryLayer;
		public GameObject maleMuscularLayer;
		public GameObject maleSkeletalLayer;
		public GameObject maleCirculatoryLayer;
		public GameObject maleNervousLayer;
		public GameObject maleGastroIntestenialLayer;
		public GameObject maleRespiratoryLayer;
		public GameObject maleReproductiveLayer;
		public GameObject maleUrinaryLayer;
		public GameObject maleTowel;
		public GameObject femaleIntegumentaryLayer;
		public GameObject femaleMuscularLayer;
		public GameObject femaleSkeletalLayer;
		public GameObject femaleCirculatoryLayer;
		public GameObject femaleNervousLayer;
		public GameObject femaleGastroIntestenialLayer;
		public GameObject femaleRespiratoryLayer;
		public GameObject femaleReproductiveLayer;
		public GameObject femaleUrinaryLayer;
		public GameObject femaleTowel;
		public GameObject onOffIntegumentaryLayer;
		public GameObject onOffMuscularLayer;
		public GameObject onOffSkeletalLayer;
		public GameObject onOffCirculatoryLayer;
		public GameObject onOffNervousLayer;
		public GameObject onOffGastroIntestenialLayer;
		public GameObject onOffRespiratoryLayer;
		public GameObject onOffReproductiveLayer;
		public GameObject onOffUrinaryLayer;
		public GameObject onOffTowel;
		public GameObject fader;
		
		/// <summary>
		/// Starts as Female without a call to SwitchModel, so until the first event what is visible
		/// comes from the scene as set up.
		/// </summary>
		private ActiveModel activeModel = ActiveModel.Female;
		
		private GameObject[] onOffButtons;
		private GameObject[] maleBodyParts;
		private GameObject[] femaleBodyParts;
		
		private enum ActiveModel { Male, Female };
	
		void Start()
		{
			// All three arrays must keep the same order and length, because SwitchModel reads
			// maleBodyParts[i] and femaleBodyParts[i] with the index of onOffButtons.
			onOffButtons = new GameObject[]{onOffIntegumentaryLayer,
											onOffMuscularLayer,
											onOffSkeletalLayer,
											onOffCirculatoryLayer,
											onOffNervousLayer,
											onOffGastroIntestenialLayer,
											onOffRespiratoryLayer,
											onOffReproductiveLayer,
											onOffUrinaryLayer,
											onOffTowel};
			maleBodyParts = new GameObject[]{maleIntegumentaryLayer,
											 maleMuscularLayer,
											 maleSkeletalLayer,
											 maleCirculatoryLayer,
											 maleNervousLayer,
											 maleGastroIntestenialLayer,
											 maleRespiratoryLayer,
											 maleReproductiveLayer,
											 maleUrinaryLayer,
											 maleTowel};
			femaleBodyParts = new GameObject[]{femaleIntegumentaryLayer,
											   femaleMuscularLayer,
											   femaleSkeletalLayer,
											   femaleCirculatoryLayer,
											   femaleNervousLayer,
											   femaleGastroIntestenialLayer,
											   femaleRespiratoryLayer,
											   femaleReproductiveLayer,
											   femaleUrinaryLayer,
											   femaleTowel};
		}
		
		/// <summary>
		/// Other event types and sender names are ignored. Example: with activeModel Female, a
		/// MouseUp on BodyTypeToggle calls SwitchModel(Male).
		/// </summary>
		public override void HandleEvent(UIElement sender, UIEventType ev) 
		{
			if(ev == UIEventType.MouseUp)
			{
				if(sender.name == "FemaleButton")
					SwitchModel(ActiveModel.Female);
				else if (sender.name == "MaleButton")
					SwitchModel(ActiveModel.Male);
				else if(sender.name == "BodyTypeToggle")
				{
					if(activeModel == ActiveModel.Male)
						SwitchModel(ActiveModel.Female);
					else
						SwitchModel(ActiveModel.Male);
				}
			}	
		}
		
		/// <summary>
		/// Optional objects are null-checked, but fader is not, so it must be assigned before any
		/// switch. Layers other than the integumentary one and the towel are not activated here.
		/// </summary>
		private void SwitchModel (ActiveModel modelType)
		{		
			if (modelType == ActiveModel.Male)
			{
				if(maleObject != null)
					maleObject.active = true;

				if(maleIntegumentaryLayer != null)
					maleIntegumentaryLayer.active = true;
				
				if(maleTowel != null)
					maleTowel.active = true;
				
				if(femaleObject != null)
				{
					Util.SetActiveRecursively(femaleObject.transform,false);
				}
				
				for(int i = 0; i < onOffButtons.Length; i++)
				{
					if(onOffButtons[i] != null)
						onOffButtons[i].SendMessage("SetBodyParts", new GameObject[]{maleBodyParts[i]});
				}
				
				// The fader receives the two layers turned on above, together.
				fader.SendMessage("SetBodyParts", new GameObject[] {maleIntegumentaryLayer, maleTowel});
			}
			else
			{
				
				if(maleObject != null)
				{
					Util.SetActiveRecursively(maleObject.transform,false);
				}
				
				if(femaleObject != null)
					femaleObject.active = true;
				
				if(femaleIntegumentaryLayer != null)
					femaleIntegumentaryLayer.active = true;
				
				if(femaleTowel != null)
					femaleTowel.active = true;
				
				for(int i = 0; i < onOffButtons.Length; i++)
				{
					if(onOffButtons[i] != null)
						onOffButtons[i].SendMessage("SetBodyParts", new GameObject[]{femaleBodyParts[i]});
				}
				
				fader.SendMessage("SetBodyParts", new GameObject[] { femaleIntegumentaryLayer, femaleTowel});
			}
			
			// Set after the switch, so the next BodyTypeToggle flips from this model; pressing the
			// button of the model already shown repeats the whole switch.
			activeModel = modelType;
		}
}
