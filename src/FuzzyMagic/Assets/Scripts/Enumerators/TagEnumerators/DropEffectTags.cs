/// <summary>
/// Drop effect tags.
/// </summary>
public enum DropEffectTag{
	/// <summary>
	/// Values follow declaration order from 0.
	/// </summary>
	Fuzzy,
	Guitar,
	Toothbrush,
	TeddyBear,
	Firewood,
	VinylRecord,
	Towel,
	Soap,
	PillowBig,
	PillowSmall,
	Letter,
	BathTubToy
}
