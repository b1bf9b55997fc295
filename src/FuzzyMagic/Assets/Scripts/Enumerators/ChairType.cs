/// <summary>
/// Names eleven chair spots, with default values 0 through 10.
/// </summary>
public enum ChairType{
	EntranceHall,
	KitchenLeft,
	KitchenMiddleLeft,
	KitchenMiddleRight,
	KitchenRight,
	LivingRoomLeft,
	LivingRoomRight,
	Toilet,
	Bedroom,
	SofaRight,
	SofaLeft
}
