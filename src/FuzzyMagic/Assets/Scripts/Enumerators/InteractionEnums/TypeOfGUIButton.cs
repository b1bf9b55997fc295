/// <summary>
/// Three GUI button kinds, numbered 0 to 2 in order.
/// </summary>
public enum TypeOfGUIButton{
	Phone,
	Drink,
	ColorButton
}
