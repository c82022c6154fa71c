/*
 * Declares a tween event delegate type, three event kinds, and an empty event class that the
 * delegate receives.
 */
using UnityEngine;

public delegate void UTweenEventDelegate( UTweenEvent e );

public enum UTweenEventType
{
    START,
    UPDATE,
    COMPLETE
};

public class UTweenEvent
{
}
