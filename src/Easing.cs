/*
 * Robert Penner's easing equations: t elapsed time, b start value, c change, d duration.
 */
public static class Easing
{
	public static float EaseOutQuad(float t, float b, float c, float d)
	{
		t /= d;
		return -c * t * (t - 2) + b;
	}

	public static float EaseInOutQuad(float t, float b, float c, float d)
	{
		t /= d / 2;
		if (t < 1) {
			return c / 2 * t * t + b;
		}
		t--;
		return -c / 2 * (t * (t - 2) - 1) + b;
	}

	public static float EaseInOutCubic(float t, float b, float c, float d)
	{
		t /= d / 2;
		if (t < 1) {
			return c / 2 * t * t * t + b;
		}
		t -= 2;
		return c / 2 * (t * t * t + 2) + b;
	}
}
