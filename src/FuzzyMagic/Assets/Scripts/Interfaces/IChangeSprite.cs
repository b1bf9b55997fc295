/// <summary>
/// Phone and Yarn implement it and register through MovableObject.SetChangeSprite.
/// </summary>
public interface IChangeSprite{
	void ChangeSpriteUpdate(Fuzzy fuzzy, bool wasDropped);
	void ChangeSpriteOnRemove();
}
