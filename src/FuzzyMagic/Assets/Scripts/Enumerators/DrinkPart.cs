public enum DrinkPart
{
	[UnityEngine.SerializeField]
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
