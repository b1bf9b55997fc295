/// <summary>
/// Four background parts with int values 0 to 3, Top through Floor.
/// </summary>
public enum BackgroundType : int
{
	Top,
	Middle,
	Bottom,
	Floor
}
