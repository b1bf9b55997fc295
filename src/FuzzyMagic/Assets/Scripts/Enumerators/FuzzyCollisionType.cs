/// <summary>
/// Collision kinds Bed and Bath, plus None as the third value.
/// </summary>
public enum FuzzyCollisionType{
	Bed,
	Bath,
	None
}
