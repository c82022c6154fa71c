using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

/// <summary>
/// class that handles mouse over/mouse leave events etc
/// </summary>

public class UIInteractable : UIElement
{  
    // state
    bool isMouseOver;

	// if true, use the main camera to raycast
    public bool useMainCamera;
    
    // event handlers
    public UIEventHandler onMouseDownHandler;
    public UIEventHandler onMouseUpHandler;
    public UIEventHandler onMouseOverHandler;
   	public UIEventHandler onMouseLeaveHandler;
	
	// clip region
	public GameObject mouseClipRegionObject;
			
    void Update()
    {
		// select camera
		Camera cam = null;
		if( useMainCamera )  
		    cam = Camera.main;
		else
		    cam = UISystem.instance.guiCamera;
		    
        bool hitObjectUnderMouse = false;
        
		if( mouseClipRegionObject == null || TestMouseClipRegion() )
		{
        	// ray cast from the mouse position
        	Ray ray = cam.ScreenPointToRay( Input.mousePosition );

			RaycastHit hit;
        	if (Physics.Raycast(ray, out hit, 1000 )) 
			{
				if( hit.transform == gameObject.transform )
				{  
					hitObjectUnderMouse = true;
				}
			}
		}
		
		// on mouse over 
        if( hitObjectUnderMouse ) 
        {
            if( isMouseOver == false )
            {
                UIOnMouseOver();
                isMouseOver = true;
            }
        }
		// on mouse leave
		else if( !hitObjectUnderMouse )
        {
            // mouse was over, flag for mouse leave event
            if( isMouseOver == true )
            {
                UIOnMouseLeave();
                isMouseOver = false;
            }
        }

        // on mouse down
        if( isMouseOver && Input.GetMouseButtonDown( 0 ) )
        {
            UIOnMouseDown(0);
        }

        // on mouse up
        if( isMouseOver && Input.GetMouseButtonUp(0) )
        {
            UIOnMouseUp(0);
        }
    }
    
    
    protected virtual void UIOnMouseOver() 
    {
        if (onMouseOverHandler != null)
        {
            onMouseOverHandler.HandleEvent(this, UIEventType.MouseOver);
        }
    }

    protected virtual void UIOnMouseLeave() 
    {
        if (onMouseLeaveHandler != null)
        {
            onMouseLeaveHandler.HandleEvent(this, UIEventType.MouseLeave);
        }
    }

    protected virtual void UIOnMouseDown(int buttonIdx)
    {
        if (onMouseDownHandler != null)
        {
            onMouseDownHandler.HandleEvent(this, UIEventType.MouseDown);
        }
    }
    
    protected virtual void UIOnMouseUp(int buttonIdx)
    {
        if (onMouseUpHandler != null)
        {
            onMouseUpHandler.HandleEvent(this, UIEventType.MouseUp);
        }
    }
	
	protected bool TestMouseClipRegion()
	{
		// ray cast from the mouse position
		Ray ray = UISystem.instance.guiCamera.ScreenPointToRay( Input.mousePosition );
		
		if (mouseClipRegionObject == null )
			return false;
		
		if (mouseClipRegionObject.collider == null)
			return false;
		
		return mouseClipRegionObject.collider.bounds.IntersectRay(ray);
		
	}
}
