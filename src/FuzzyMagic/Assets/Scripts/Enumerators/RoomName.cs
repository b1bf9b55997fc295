/// <summary>
/// Rooms with explicit values 0 to 6; None is -1, outside that range.
/// </summary>
public enum RoomName{
	None = -1,
	EntranceHall = 0,
	Kitchen = 1,
	LivingRoom = 2,
	Bathroom = 3,
	Upstairs = 4,
	Bedroom = 5,
	Intro = 6
}
