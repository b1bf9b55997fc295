/// <summary>
/// Interface containing all methods each changeable object should have.
/// </summary>
public interface IFuzzyInteractiveObject
{
	/// <summary>
	/// Removes the Fuzzy from this object. This should be called i.e. when left clicking on the object.
	/// </summary>
	void RemoveFuzzyFromObject();
}
