/// <summary>
/// Four weather kinds, Day through Sunny, with values 0 to 3.
/// </summary>
public enum WeatherTypes{
	Day,
	Night,
	Cloudy,
	Sunny
}
