/// <summary>
/// Four Fuzzy identifiers, numbered 0 to 3 in declared order.
/// </summary>
public enum FuzzyName{
	Wooly,
	Hopsy,
	Siena,
	Chip
}
