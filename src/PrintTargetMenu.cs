/*
 * Draws an immediate-mode menu that a corner toggle button opens and closes, centring a background
 * texture on screen and stacking print, e-mail and save buttons on it that each pass the target
 * picture to a static helper. Start chooses that picture: if none is assigned, it takes the main
 * texture of the first ImageTargetBehaviour found in the scene. Opening the menu deactivates every
 * object in m_ObjectsToDisableOnShow, and closing reactivates them. The three action buttons
 * appear only when both the background and the picture exist.
 */
using UnityEngine;

public class PrintTargetMenu : MonoBehaviour
{
	bool m_ShowMenu;
	
	public Rect m_MenuToggleButtonRect = new Rect( 0.0f, 0.0f, 128, 128 );
	public GUIStyle m_MenuToggleButtonStyle;
	
	public Texture2D m_MenuBackgroundTexture;
	
	public Vector2	m_ButtonSize = new Vector2( 432, 110 );
	public float	m_ButtonSpacing = 128;
	
	public GUIStyle m_AirPrintButtonStyle;
	public GUIStyle m_EmailButtonStyle;
	public GUIStyle m_SaveButtonStyle;
	
	public Texture2D m_UseTargetTexture;
	
	public string m_TestEMail = "test@testmail.com";
	
	ImageTargetBehaviour m_ARImageTracker;
	
	public GameObject [] m_ObjectsToDisableOnShow;
	
	public void Start()
	{
		if( m_UseTargetTexture == null )
		{
			m_ARImageTracker = FindObjectOfType( typeof( ImageTargetBehaviour ) ) as ImageTargetBehaviour;
			if( m_ARImageTracker != null && m_ARImageTracker.renderer != null && m_ARImageTracker.renderer.material != null )
			{
				m_UseTargetTexture = m_ARImageTracker.renderer.material.mainTexture as Texture2D;
			}
		}
	}
	
	/// <summary>
	/// Centres the background as OnGUI does, then centres a button horizontally inside it, with
	/// rows m_ButtonSpacing apart from the background's top edge. Example: a 1024x768 screen and a
	/// 512x512 background give x=256, y=128; a 432-wide button gives cx=296, and row 2 starts at
	/// 128+256=384. Needs m_MenuBackgroundTexture set, which OnGUI checks before calling.
	/// </summary>
	Rect GetButtonRect( int _row )
	{
		int width 	= m_MenuBackgroundTexture.width;
		int height	= m_MenuBackgroundTexture.height;
		
		// Shifting right by one halves the gap; if the texture is larger than the screen the
		// result is negative and the texture overflows both sides.
		int x = (Screen.width  - width  ) >> 1;
		int y = (Screen.height - height ) >> 1;
		
		int cx = x + (( width  - (int)m_ButtonSize.x )>> 1);
		int cy = y;
		
		return new Rect( cx, cy + _row * m_ButtonSpacing, m_ButtonSize.x, m_ButtonSize.y );
	}

	public void OnGUI()
	{
		if( GUI.Button( m_MenuToggleButtonRect, string.Empty, m_MenuToggleButtonStyle ) )
		{
			m_ShowMenu = !m_ShowMenu;
			if( m_ShowMenu )
			{
				foreach( GameObject gameObject in m_ObjectsToDisableOnShow )
				{
					gameObject.SetActiveRecursively( false );
				}
			}
			else
			{
				foreach( GameObject gameObject in m_ObjectsToDisableOnShow )
				{
					gameObject.SetActiveRecursively( true );
				}
			}
		}
		
		if( m_ShowMenu && m_MenuBackgroundTexture != null )
		{
			int width 	= m_MenuBackgroundTexture.width;
			int height	= m_MenuBackgroundTexture.height;
			
			int x = (Screen.width  - width  ) >> 1;
			int y = (Screen.height - height ) >> 1;
			
			GUI.DrawTexture( new Rect( x, y, width, height ), m_MenuBackgroundTexture );
			
			if( m_UseTargetTexture != null )
			{
				// Rows start at 1, so the first button sits one spacing below the background's top
				// edge.
				if( GUI.Button( GetButtonRect( 1 ), string.Empty, m_AirPrintButtonStyle ) )
				{
					GALDARIX_TargetPictureIOSFunctions.AirPrintImage( m_UseTargetTexture );
				}
				if( GUI.Button( GetButtonRect( 2 ), string.Empty, m_EmailButtonStyle ) )
				{
					GALDARIX_TargetPictureIOSFunctions.EMailImage( m_UseTargetTexture, m_TestEMail );
				}
				if( GUI.Button( GetButtonRect( 3 ), string.Empty, m_SaveButtonStyle ) )
				{
					GALDARIX_TargetPictureIOSFunctions.SavePhoto( m_UseTargetTexture, "unknown" );
				}
			}
		}
	}
}
