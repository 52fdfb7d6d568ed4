/*
 * Hours are not wrapped, so 26 h 5 min 3 s gives 26:05:03.
 */
using System;

public static class TimeSpanExtensions
{
	public static string ToHMSString(this TimeSpan time)
	{
		return (int)time.TotalHours + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
	}
}
