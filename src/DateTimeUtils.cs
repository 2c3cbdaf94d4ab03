/*
 * Unix timestamps and time formatting.
 */
using System;

public static class DateTimeUtils
{
	public static long GetTimeStamp (bool inSeconds)
	{
		DateTimeOffset now = DateTimeOffset.UtcNow;
		return inSeconds ? now.ToUnixTimeSeconds () : now.ToUnixTimeMilliseconds ();
	}

	// "HH:MM:SS"
	public static string GetSecondString (int seconds)
	{
		return (seconds / 3600).ToString ("D2") + ":" + (seconds % 3600 / 60).ToString ("D2") + ":" + (seconds % 60).ToString ("D2");
	}

	// Unix seconds of today's local date at the given hour.
	public static long GetTodayZeroTimestamp (int hour)
	{
		return new DateTimeOffset (DateTime.Today.AddHours (hour)).ToUnixTimeSeconds ();
	}
}
