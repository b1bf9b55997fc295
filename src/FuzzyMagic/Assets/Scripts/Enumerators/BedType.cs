/// <summary>
/// Names four bed positions, with values 0 to 3 in order.
/// </summary>
public enum BedType{
	TopBed,
	BottomBed,
	LeftBed,
	RightBed
}
