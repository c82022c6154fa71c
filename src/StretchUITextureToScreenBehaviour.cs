using UnityEngine;
using System.Collections;

public class StretchUITextureToScreenBehaviour : MonoBehaviour {
	private UITexture m_Texture;	
	 
	public string m_NextScene="MedicalScene_SingleTarget";
	
	public float m_Delay = 2.5f;
	// Use this for initialization
	void Start () {
		// get texture component
		m_Texture = gameObject.GetComponent<UITexture>();
	
		// stretch texture to cover screen
		if(m_Texture!=null)
			m_Texture.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
			
		StartCoroutine("LoadNextScene");
			
	}
	
	// Update is called once per frame
	void Update () {
		if(m_Texture!=null)
			m_Texture.transform.localScale = new Vector3(Screen.width, Screen.height, 1);		
		
	}
	
	public IEnumerator LoadNextScene()
	{
		yield return new WaitForSeconds(m_Delay);
				
		Application.LoadLevelAsync(m_NextScene);
		yield return null;
	}
}
