using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public partial class WeatherController : MonoBehaviour {

	public static WeatherController Instance;

	public Camera Cam;

	List<string> Clouds = new List<string>(new string[]{"02d","02n","03d","03n","04d","04n"}),
	Rain = new List<string>(new string[]{"10d","10n","09d","09n"}),
	Snow = new List<string> (new string[]{ "13d", "13n" }),
	Thunder = new List<string>(new string[]{"11d","11n"}),
	Fog = new List<string>(new string[]{"50d","50n"});

	public enum WeatherConditions { Clear, Clouds, Rain, RainShower, Thunderstorm, Fog, Snow };
	public enum TimePeriod 	{ EarlyInTheMorning, Morning, Day, Evening, Twilight, Night }

	public struct TimeBounds{
		public float start,end;

		public TimeBounds(float _start, float _end){
			start = _start;
			end = _end;
		}
	}

	TimeBounds EarlyInTheMorning = new TimeBounds (4.5f, 5f),
	Morning = new TimeBounds (5f, 7f),
	Day = new TimeBounds (7, 18),
	Evening = new TimeBounds (18, 20),
	Twilight = new TimeBounds (20f, 21.5f),
	Night = new TimeBounds (21.5f, 4.5f);

	float bad_weather_chance = 0.4f,
	thunder_chance = 0.6f,
	ligt_rain_chance = 0.4f;

	[Header ("Clouds controller script (optional)")]
	public CloudsControler CloudsCtr;

	[Header ("Camera with backgroud as Sky")]
	public SpriteRenderer Sky;

	[Header("Weather effects")]
	public ThunderController ThunderCtr;
	public ParticleSystem LightRainParticle,HeavyRainParticle,FogParticle,SnowParticle;
	Dictionary<WeatherConditionsData.WeatherEffectsNames,ParticleSystem> WeatherParticles = new Dictionary<WeatherConditionsData.WeatherEffectsNames, ParticleSystem>();

	[Serializable]
	public struct SkyObject{
		public Vector2 position;
		public bool enabled;
	}

	[Header("Sky objects")]
	public Transform Sun_obj;
	public Transform Moon_obj;
	public ParticleSystem Stars_particle;

	SkyObject Sun,Moon;
	float screen_half_width;

	public float max_height,x_padding;

	[Header("Light sources")]
	public Light GeneralLight;
	public Light ForegroundLight;

	[Header("Debug fields")]
	public LocationManager.LocationData location_data;
	public WeatherConditions Weather;
	public WeatherConditions ActualWeather;
	bool actual,randomised,randomise;
	public bool DemoTimelapse;
	[SerializeField]
	float _hour,_minutes;

	[Range(0f,0.5f)]
	public float Timelapse_speed;

	[Range(2f,6f)]
	public float WeatherChangePeriod;

	[Range(0f,1f)]
	public float Transition_time;

	private void Awake(){
		Instance = this;
		screen_half_width = Cam.orthographicSize * 2f * Cam.aspect * 0.5f;

		WeatherParticles.Add (WeatherConditionsData.WeatherEffectsNames.LightRain, LightRainParticle);
		WeatherParticles.Add (WeatherConditionsData.WeatherEffectsNames.HeavyRain, HeavyRainParticle);
		WeatherParticles.Add (WeatherConditionsData.WeatherEffectsNames.Fog, FogParticle);
		WeatherParticles.Add (WeatherConditionsData.WeatherEffectsNames.Snow, SnowParticle);
	}

	public void Init(){
		
		UpdateWeatherConditions (-1, -1);

		if (CloudsCtr)
			CloudsCtr.Init ();
	}

	private void Timelapse(){
		if (DemoTimelapse) {
			if (actual) {
				ActualWeather = Weather;
				actual = false;
				_hour = 0;
				_minutes = 0;
			}

			randomise = false;

			if ((_hour % WeatherChangePeriod) == 0) {
				randomise = randomised ? false : true;
				randomised = true;
			} else {
				randomised = false;
			}

			UpdateWeatherConditions (_hour,_minutes,randomise);

			_minutes += Timelapse_speed;
			if (_minutes > 1){
				_minutes -= 1;
				_hour+=1;
				if (_hour > 23)
					_hour = 0;
			}
		} else {
			if (!actual) {
				Weather = ActualWeather;
				UpdateWeatherConditions ();
				actual = true;
			}
		}
	}

	public void Process(){
		Timelapse ();

		if (CloudsCtr)
			CloudsCtr.Process ();
	}

	public void Release(){
		foreach (var item in WeatherParticles) {
			item.Value.gameObject.SetActive (false);
		}
	}

	public WeatherConditions GetWeatherConditions(bool random){
		if (random) {
			Weather = GetRandomWeather ();
		}
		return Weather;
	}

	Vector2 calcSkyObjPos(float x) {
		float y = Mathf.Abs (Mathf.Cos ( (x / screen_half_width) * 90 * Mathf.Deg2Rad ) );
		if (x > screen_half_width) {
			y *= -1;
		}

		return new Vector2 (x, y * max_height);
	}

	/// <summary>
	/// Sets the position of the sun and the moon.
	/// </summary>
	/// <param name="hour">Hour.</param>
	/// <param name="minutes">Minutes.</param>
	private void SetSkyObjectsPos(float hour, float minutes){
		
		Sun.enabled = WeatherConditionsData.IsSunVisible();
		Moon.enabled = WeatherConditionsData.IsMoonVisible();

		float time = hour + minutes;

		if (Moon.enabled) {
			time = (hour - Night.start) + minutes;
			if (hour < Night.end) {
				time += 24;
			}
			float step = (screen_half_width * 2) / (Night.end + 24 - Night.start);

			float x = -screen_half_width + time * step;
			Moon.position = calcSkyObjPos (x);
			Moon_obj.transform.localPosition = Moon.position;
		}

		if (Sun.enabled) {
			time = ( hour - Morning.start) + minutes;
			float step = (screen_half_width*2) / (Evening.end-Morning.start);

			float x = -screen_half_width + time * step;
			Sun.position = calcSkyObjPos (x);
			Sun_obj.transform.localPosition = Sun.position;
		}
			
		Moon_obj.gameObject.SetActive (Moon.enabled);

		Stars_particle.gameObject.SetActive (Moon.enabled);
		if (Moon.enabled)
			Stars_particle.Play ();
		else
			Stars_particle.Stop ();

		Sun_obj.gameObject.SetActive(Sun.enabled);
		
	}

	public TimePeriod GetTimePeriod(float hour, float minutes){

		if (hour >= EarlyInTheMorning.start && hour < EarlyInTheMorning.end)
			return TimePeriod.EarlyInTheMorning;
		else if (hour >= Morning.start && hour < Morning.end)
			return TimePeriod.Morning;
		else if (hour >= Day.start && hour < Day.end)
			return TimePeriod.Day;
		else if (hour >= Evening.start && hour < Evening.end)
			return TimePeriod.Evening;
		else if (hour >= Twilight.start && hour < Twilight.end)
			return TimePeriod.Twilight;

		return TimePeriod.Night;
	}

	/// <summary>
	/// Updates the weather conditions.
	/// </summary>
	/// <param name="hour">Hour.</param>
	/// <param name="minutes">Minutes.</param>
	/// <param name="random_weather">If set to <c>true</c> random weather.</param>
	public void UpdateWeatherConditions(float hour = -1, float minutes = -1, bool random_weather = false){
		if (hour < 0) {
			hour = DateTime.Now.Hour;	
		}
		if (minutes < 0) {
			minutes = ((float)DateTime.Now.Minute) / 60;	
		}

		SetSkyObjectsPos (hour,minutes);
		SetWeatherEffects ();
	}

	public void UpdateWeather(){
		location_data = LocationManager.Instance.GetLocation ();

		if (LocationManager.Instance.Actual_data) {
			StartCoroutine (ReceiveWeather ());
		} else {
			ActualWeather = Weather = GetRandomWeather ();
		}
	}

	private WeatherConditions GetRandomWeather() {
		print ("Weather randomised");
		if (UnityEngine.Random.value < bad_weather_chance) {	
			if (UnityEngine.Random.value < thunder_chance) {
				return WeatherConditions.Thunderstorm;
			} else if (UnityEngine.Random.value < ligt_rain_chance) {
				return WeatherConditions.Rain;
			} else {
				return WeatherConditions.RainShower;
			}
		} else {
			if (UnityEngine.Random.Range (0, 5) > 2) {
				return WeatherConditions.Clouds;	
			} else {
				return WeatherConditions.Clear;	
			}
		}
	}
		
	IEnumerator ReceiveWeather(){
		WWW www = new WWW ("http://api.openweathermap.org/data/2.5/weather?" +
			"lat=" + location_data.lat + "&lon=" + location_data.lon +
			"&APPID=YOUR_OPENWEATHERMAP_APP_ID");

		yield return www;

		if(string.IsNullOrEmpty(www.error)){
			ActualWeather = Weather = RecoverWeatherID(www.text);
		}

		/*
		 * ID	Main	Description	icon
		Group 2xx: Thunderstorm
		200	Thunderstorm	thunderstorm with light rain	11d
		201	Thunderstorm	thunderstorm with rain	11d
		202	Thunderstorm	thunderstorm with heavy rain	11d
		210	Thunderstorm	light thunderstorm	11d
		211	Thunderstorm	thunderstorm	11d
		212	Thunderstorm	heavy thunderstorm	11d
		221	Thunderstorm	ragged thunderstorm	11d
		230	Thunderstorm	thunderstorm with light drizzle	11d
		231	Thunderstorm	thunderstorm with drizzle	11d
		232	Thunderstorm	thunderstorm with heavy drizzle	11d
		Group 3xx: Drizzle
		300	Drizzle	light intensity drizzle	09d
		301	Drizzle	drizzle	09d
		302	Drizzle	heavy intensity drizzle	09d
		310	Drizzle	light intensity drizzle rain	09d
		311	Drizzle	drizzle rain	09d
		312	Drizzle	heavy intensity drizzle rain	09d
		313	Drizzle	shower rain and drizzle	09d
		314	Drizzle	heavy shower rain and drizzle	09d
		321	Drizzle	shower drizzle	09d
		Group 5xx: Rain
		500	Rain	light rain	10d
		501	Rain	moderate rain	10d
		502	Rain	heavy intensity rain	10d
		503	Rain	very heavy rain	10d
		504	Rain	extreme rain	10d
		511	Rain	freezing rain	13d
		520	Rain	light intensity shower rain	09d
		521	Rain	shower rain	09d
		522	Rain	heavy intensity shower rain	09d
		531	Rain	ragged shower rain	09d
		Group 6xx: Snow
		600	Snow	light snow	13d
		601	Snow	Snow	13d
		602	Snow	Heavy snow	13d
		611	Snow	Sleet	13d
		612	Snow	Light shower sleet	13d
		615	Snow	Light rain and snow	13d
		616	Snow	Rain and snow	13d
		620	Snow	Light shower snow	13d
		621	Snow	Shower snow	13d
		622	Snow	Heavy shower snow	13d
		Group 7xx: Atmosphere
		701	Mist	mist	50d
		711	Smoke	Smoke	50d
		721	Haze	Haze	50d
		731	Dust	sand/ dust whirls	50d
		741	Fog	fog	50d
		751	Sand	sand	50d
		761	Dust	dust	50d
		762	Ash	volcanic ash	50d
		771	Squall	squalls	50d
		781	Tornado	tornado	50d
		Group 800: Clear
		800	Clear	clear sky	01d
		Group 80x: Clouds
		801	Clouds	few clouds	02d
		802	Clouds	scattered clouds	03d
		803	Clouds	broken clouds	04d
		804	Clouds	overcast clouds	04d
		Group 90x: Extreme
		900	unknown	Tornado	-
		901	unknown	Tropical storm	-
		902	unknown	Hurricane	-
		903 	unknown	Cold	-
		904	unknown	Hot	-
		905	unknown	Windy	-
		906	unknown	Hail	-
		Group 9xx: Additional
		951	unknown	Calm	-
		952	unknown	Light breeze	-
		953	unknown	Gentle Breeze	-
		954	unknown	Moderate breeze	-
		955	unknown	Fresh Breeze	-
		956	unknown	Strong breeze	-
		957	unknown	High wind, near gale	-
		958	unknown	Gale	-
		959	unknown	Severe Gale	-
		960	unknown	Storm	-
		961	unknown	Violent Storm	-
		962	unknown	Hurricane	-
		*/
	}

	private WeatherConditions RecoverWeatherID(string www){
		JSONNode jsonObject = JSON.Parse(www);

		string weatherId=(string)jsonObject ["weather"] [0] ["icon"];

		var index = Clouds.IndexOf(weatherId);
		if(index >=0)
			return WeatherConditions.Clouds;
		
		index = Rain.IndexOf(weatherId);
		if(index >=0){
			if(Rain[0].Equals(weatherId) || Rain[1].Equals(weatherId))
				return WeatherConditions.Rain;
			else
				return WeatherConditions.RainShower;
		}

		index = Snow.IndexOf(weatherId);
		if(index >=0)
			return WeatherConditions.Snow;
		
		index = Thunder.IndexOf(weatherId);
		if(index >=0)
			return WeatherConditions.Thunderstorm;

		index = Fog.IndexOf(weatherId);
		if(index >=0)
			return WeatherConditions.Fog;

		return WeatherConditions.Clear;
	}
}
