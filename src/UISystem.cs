/*
 * Provides one scene-wide UISystem, found or created on first access, which holds the camera UI
 * elements use for raycasts.
 */
using UnityEngine;

/// <summary>
/// UI system.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class UISystem : MonoBehaviour 
{
    static UISystem _instance;
    
    public static UISystem instance
    {
        get
        {   
            
            if (_instance == null )
            { 
                // Takes the first UISystem among scene objects; if there is none, a new GameObject
                // is made, and RequireComponent adds its AudioSource too.
                Object[] objs = Object.FindSceneObjectsOfType(typeof (UISystem));
                
                for( int i=0; i<objs.Length; i++ )
                {
                    if( objs[i] is UISystem )
                    {
                        _instance = objs[i] as UISystem;
                        break;
                    }
                }
                
                if( _instance == null )
                {
                    GameObject go = new GameObject("UISystem");
                    _instance = go.AddComponent<UISystem>();
                }
            }
            
            return _instance;
            
        }
    }
    
    public Camera guiCamera;
    
    void Start()
    {
        if( guiCamera == null )
        {
			// An instance created by the getter starts with no camera and triggers this warning.
			Debug.LogWarning("Please set GUICamera on the UISystem component");
        }
    }
}
