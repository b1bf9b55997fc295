/// <summary>
/// Returned by IFuzzyActionOnDrop.DroppedOnFuzzy; NoAction is 0, the default.
/// </summary>
public enum FuzzyOnDropAction
{
	NoAction,
	Guitar,
	Knitting,
	Phone,
	Book,
	Drink,
	Eat,
	Straw,
	Towel,
	Hairdryer,
	Toothbrush
}
