/// <summary>
/// Interface to enable objects to do different things when they get dropped on in the way ReceiveDropEffect doesn't provide
/// </summary>
public interface IFuzzyActionOnDrop {
	/// <summary>
	/// The result tells the caller which FuzzyOnDropAction the drop triggered.
	/// </summary>
	FuzzyOnDropAction DroppedOnFuzzy(Fuzzy fuzzy);
}
