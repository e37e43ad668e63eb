/*
 * Applies the current Weather: its particle effect on and the others off, thunder only in a
 * thunderstorm. Clear and Clouds show no particles (clouds come from CloudsCtr).
 */
using UnityEngine;

public partial class WeatherController
{
	void SetWeatherEffects()
	{
		WeatherConditionsData.WeatherEffectsNames? effect = null;
		switch (Weather) {
			case WeatherConditions.Rain: effect = WeatherConditionsData.WeatherEffectsNames.LightRain; break;
			case WeatherConditions.RainShower:
			case WeatherConditions.Thunderstorm: effect = WeatherConditionsData.WeatherEffectsNames.HeavyRain; break;
			case WeatherConditions.Fog: effect = WeatherConditionsData.WeatherEffectsNames.Fog; break;
			case WeatherConditions.Snow: effect = WeatherConditionsData.WeatherEffectsNames.Snow; break;
		}

		foreach (var item in WeatherParticles) {
			bool on = item.Key == effect;
			item.Value.gameObject.SetActive (on);
			if (on)
				item.Value.Play ();
		}

		ThunderCtr.gameObject.SetActive (Weather == WeatherConditions.Thunderstorm);
	}
}
