/// <summary>
/// Nine drink parts numbered from 0, GreenTopping first, Yellow last.
/// </summary>
public enum DrinkPart
{
	GreenTopping = 0,
	Raspberry,
	PurpleParasol,
	IceCube,
	Strawberry,
	Lime,
	Blue,
	Red,
	Yellow
}
