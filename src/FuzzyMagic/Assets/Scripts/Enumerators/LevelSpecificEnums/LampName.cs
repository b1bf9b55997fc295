/// <summary>
/// Ten lamp identifiers, numbered 0 to 9 in declared order.
/// </summary>
public enum LampName
{
	BlueLamp,
	StarLamp,
	BedLamp,
	RedLamp,
	StandLamp,
	KitchenLamp,
	YellowLamp,
	DoubleLampStandRed,
	DoubleLampStandYellow,
	PinkLamp
}
