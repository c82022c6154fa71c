/*
 * Overrides the hover, leave, press and release hooks of UIInteractable, calling the base versions
 * first, to switch among three visual state objects. Entering and releasing show the hover object,
 * leaving shows the normal object, and pressing shows the active object. ChangeState enables only
 * the object for the new state and skips unassigned ones. It also plays the hover or click sound,
 * when one is set, through the shared UISystem audio source.
 */
using UnityEngine;

public class UIButton : UIInteractable {
    
    public enum State { Normal, Hover, Active }
    
    public GameObject normalState;
    public GameObject hoverState;
    public GameObject activeState;
    
    public AudioClip onClickSound;
    public AudioClip onHoverSound;
    
    State state = State.Normal;
    
    protected override void UIOnMouseOver()
    {
        base.UIOnMouseOver();
        ChangeState(State.Hover);
    }
    
    protected override void UIOnMouseLeave()
    {
        base.UIOnMouseLeave();
        ChangeState(State.Normal);
    }
    
    protected override void UIOnMouseDown(int buttonIdx)
    {
        base.UIOnMouseDown(buttonIdx);
        ChangeState(State.Active);
    }
    
    protected override void UIOnMouseUp(int buttonIdx)
    {
        base.UIOnMouseUp(buttonIdx);
        ChangeState(State.Hover);
    }
    
    void Awake() {
        // Forces the normal look before the first frame, even though state already starts as
        // Normal.
        ChangeState(State.Normal);
    }
    
    public void ChangeState(State newState) {
        switch (newState) {
        case State.Normal:
            if (normalState != null) normalState.active = true;
            if (hoverState != null) hoverState.active = false;
            if (activeState != null) activeState.active = false;
            break;
        case State.Hover:
            if (normalState != null) normalState.active = false;
            if (hoverState != null) hoverState.active = true;
            if (activeState != null) activeState.active = false;
            // The hover sound also plays on each release, since mouse-up returns to Hover.
            if (onHoverSound != null) UISystem.instance.audio.PlayOneShot(onHoverSound);
            break;
        case State.Active:
            if (normalState != null) normalState.active = false;
            if (hoverState != null) hoverState.active = false;
            if (activeState != null) activeState.active = true;
            if (onClickSound != null) UISystem.instance.audio.PlayOneShot(onClickSound);
            break;
        }
        state = newState;
    }
}
