/*
 * Weather rule data: the names of the weather particle effects, and when the sun and the moon are
 * in the sky (by the device clock: the sun 5:00-20:00, the moon 21:30-4:30, the spans that
 * WeatherController's sun and moon paths cover).
 */
using System;

public static class WeatherConditionsData
{
	public enum WeatherEffectsNames { LightRain, HeavyRain, Fog, Snow }

	static float Hour { get { return DateTime.Now.Hour + DateTime.Now.Minute / 60f; } }

	public static bool IsSunVisible()
	{
		return Hour >= 5f && Hour < 20f;
	}

	public static bool IsMoonVisible()
	{
		return Hour >= 21.5f || Hour < 4.5f;
	}
}
