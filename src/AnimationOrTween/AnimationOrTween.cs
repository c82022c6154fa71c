using UnityEngine;

namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick,                // When clicked with a mouse, on touch, or by calling the Trigger() function
        OnHover,                // While the mouse hovers over the object or off when un-hovered
        OnPress,                // While pressed or off when un-pressed
        OnHoverTrue,            // When the mouse hovers over the object
        OnHoverFalse,           // When the mouse stops hovering
        OnPressTrue,            // When pressed down
        OnPressFalse,           // When un-pressed
    }

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
    
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
    
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
