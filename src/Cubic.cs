/// <summary>
/// Cubic easing equations, matching the Transition delegate.
/// </summary>
public static class Cubic
{
	public static float easeIn ( float time, float start, float change, float duration )
	{
		time /= duration;
		return change * time * time * time + start;
	}

	public static float easeOut ( float time, float start, float change, float duration )
	{
		time = time / duration - 1f;
		return change * (time * time * time + 1f) + start;
	}
}
