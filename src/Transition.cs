/// <summary>
/// Delegate type that takes a time, a start, a change and a duration and returns a float.
/// </summary>
public delegate float Transition( float time, float start, float change, float duration );
