/// <summary>
/// Six colors; the vinyl scripts handle only Red through Yellow.
/// </summary>
public enum FuzzyColor{
	Red,
	Green,
	Blue,
	Yellow,
	Purple,
	Orange
}
