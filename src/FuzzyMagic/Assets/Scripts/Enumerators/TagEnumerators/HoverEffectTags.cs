/// <summary>
/// Hover effect tags.
/// </summary>
public enum HoverEffectTag{
	/// <summary>
	/// Values follow declaration order, 0 to 2.
	/// </summary>
	Fuzzy,
	Lighter,
	Letter
}
