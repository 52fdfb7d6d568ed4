/*
 * Rounds half to even, so 2.25 with one decimal gives 2.2.
 */
using System;

public static class Round
{
	public static float RoundToDecimals(float value, int decimals)
	{
		return (float)Math.Round(value, decimals);
	}
}
