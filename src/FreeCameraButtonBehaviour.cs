/*
 * Each frame, decides whether the pointer rests on this object by raycasting from the UI camera,
 * or from the main camera when none is set, optionally only while the pointer is also inside a
 * clip region's collider bounds. A change in that state fires the over or leave hook once, and
 * left-button press and release fire the down and up hooks only while hovering. Each hook forwards
 * to a callback that sends a named message to a handler object, and the down hook also plays
 * alternating click sounds. Subclasses can override the virtual hooks.
 */
using UnityEngine;

public class FreeCameraButtonBehaviour : MonoBehaviour {
    [System.Serializable]
    public class ButtonEventCallbackDef
    {
        public GameObject m_Handler; 
        public string m_Message;
        
        public ButtonEventCallbackDef() { }
        
        /// <summary>
        /// Does nothing without a handler, and a handler that lacks the named method is tolerated.
        /// </summary>
        public void Send()
        {
            if(m_Handler != null)
                m_Handler.SendMessage(m_Message, SendMessageOptions.DontRequireReceiver);
        }        
    }
          
    public bool m_Active = true;
    /// <summary>
    /// Hover result from the previous frame; comparing against it turns the per-frame raycast into
    /// single enter and leave events.
    /// </summary>
    private bool m_IsMouseOver = false;
    
    public GameObject m_NormalMesh;
    public GameObject m_HoverMesh;
    public GameObject m_SelectMesh;
    public GameObject m_OnMesh;
    public GameObject m_OffMesh;
    
    public enum EButtonType { Push, Repeat, Toggle };
    public EButtonType m_Type;
      
    public ButtonEventCallbackDef m_OnMouseDownCallback = new ButtonEventCallbackDef();
    public ButtonEventCallbackDef m_OnMouseOverCallback = new ButtonEventCallbackDef();
    public ButtonEventCallbackDef m_OnMouseLeaveCallback = new ButtonEventCallbackDef();
    public ButtonEventCallbackDef m_OnMouseUpCallback = new ButtonEventCallbackDef();
    
    public Camera m_UICamera = null;
    public GameObject m_MouseClipRegionObject = null;
    
    bool m_ClickSwitch = false;
    
    // buttons can have a single 'click' sound, as well as
    // an additional alt sound.  
    public AudioClip m_ClickSound;
    public AudioClip m_ClickAltSound;
    
    
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        // determine if mouse is over top of button
        bool isMouseOver = false;
        // Without a clip region the raycast always runs. With one, the pointer must also be inside
        // its collider's axis-aligned bounds, and a region that has no collider disables hovering
        // entirely.
        if(m_MouseClipRegionObject == null || TestMouseClipRegion())
        {
            Ray ray = (m_UICamera != null ? m_UICamera : Camera.main).ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if(Physics.Raycast(ray, out hit, 1000))
            {
                // Only the nearest hit within 1000 units counts, so another collider in front
                // blocks the hover.
                if(hit.transform == gameObject.transform)
                {
                    isMouseOver = true;
                }
            }
        }
        
        // if mouse is over now, but wasn't before, or the other way round, send mouse 
  		// hit/leave events for this frame
        if(isMouseOver) 
        {
            if(m_IsMouseOver==false)
            {
                UIOnMouseOver();
                m_IsMouseOver=true;
                
            }
        }
        else
        {
            if(m_IsMouseOver)
            {
                UIOnMouseLeave();
                m_IsMouseOver=false;
            }
        }
        
        // query mouse button events only if mouseover
        if(m_IsMouseOver && Input.GetMouseButtonDown(0))
        {
            UIOnMouseDown(0);
        }
        
        // Releasing the button after dragging off it sends no mouse-up.
        if(m_IsMouseOver && Input.GetMouseButtonUp(0))
        {
            UIOnMouseUp(0);
        }
    }
    
    
    
    protected virtual void UIOnMouseOver()
    {
        if(m_OnMouseOverCallback != null)
            m_OnMouseOverCallback.Send();
        
    }
    
    protected virtual void UIOnMouseLeave()
    {
        if(m_OnMouseLeaveCallback != null)
            m_OnMouseLeaveCallback.Send();
    }
    
    protected virtual void UIOnMouseDown(int buttonIdx)
    {
        m_ClickSwitch = !m_ClickSwitch;
        
        if(audio!=null)
        {
            // With both clips set, the first click plays the primary sound and the next plays the
            // alt, and so on alternately. Without an alt clip the primary is always chosen, and
            // without a primary the alt plays every time.
            if((m_ClickSwitch && m_ClickSound != null) || (m_ClickAltSound == null))
            {
                audio.PlayOneShot(m_ClickSound);
            }
            else if(m_ClickAltSound != null)
            {
                audio.PlayOneShot(m_ClickAltSound);
            }
        }
        if(m_OnMouseDownCallback != null)
            m_OnMouseDownCallback.Send();
    }
    
    protected virtual void UIOnMouseUp(int buttonIdx)
    {
        if(m_OnMouseUpCallback != null)
            m_OnMouseUpCallback.Send();
    }
    
    protected bool TestMouseClipRegion()
    {
        Camera activeUICamera = null;
        if(m_UICamera == null)
        {
            activeUICamera = Camera.main;
        }
        else
        {
            activeUICamera = m_UICamera;
        }
        Ray ray = activeUICamera.ScreenPointToRay(Input.mousePosition);
        
        if(m_MouseClipRegionObject==null)
            return false;
        
        if(m_MouseClipRegionObject.collider==null)
            return false;
        
        return m_MouseClipRegionObject.collider.bounds.IntersectRay(ray);
    }
}
