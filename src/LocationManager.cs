/*
 * The game's location wrapper. There is no device position here: GetLocation returns the stored
 * location, and Actual_data stays false (so WeatherController picks a random weather) unless a fix
 * is set on this component.
 */
using System;
using UnityEngine;

public class LocationManager : MonoBehaviour
{
	[Serializable]
	public struct LocationData
	{
		public float lat, lon;
	}

	public static LocationManager Instance;

	public LocationData location;
	public bool Actual_data;

	void Awake()
	{
		Instance = this;
	}

	public LocationData GetLocation()
	{
		return location;
	}
}
