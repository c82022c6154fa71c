/*
 * Names four pointer event kinds: over, leave, down and up.
 */
using UnityEngine;

public enum UIEventType
{
    MouseOver,
    MouseLeave,
    MouseDown,
    MouseUp,
};
