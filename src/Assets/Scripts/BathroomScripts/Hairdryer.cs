/*
 * Drives a hairdryer that registers itself with its MovableObject as the IChangeSprite. Its
 * animator and air sprite start off in Awake. An update turns them on and faces the dryer toward
 * the fuzzy's last direction, and removal turns them off again.
 */
using UnityEngine;

public class Hairdryer : MonoBehaviour, IChangeSprite
{
	private Animator _thisAnimator;
	private SpriteRenderer _blowingAirRenderer;

	void Awake ()
    {
		_thisAnimator = GetComponentInChildren<Animator>();
		// The first child must carry the SpriteRenderer for the blowing air.
		_blowingAirRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();

		TurnOnHairdryer(false);
    }

	void Start()
	{
		GetComponent<MovableObject>().SetChangeSprite(this);
	}

	public void ChangeSpriteUpdate(Fuzzy fuzzy, bool wasDropped)
	{
		TurnOnHairdryer(true);

		Vector3 scale = transform.localScale;
		// Only the sign of scale.x changes, so the size stays the same: negative when the fuzzy
		// last faced left, positive otherwise.
		scale.x = fuzzy.LastUsedFuzzyDirection == FuzzyDirection.Left ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
		transform.localScale = scale;
	}

	public void ChangeSpriteOnRemove()
	{
		TurnOnHairdryer(false);
	}

	void TurnOnHairdryer(bool turnOn)
	{
		_thisAnimator.enabled = turnOn;
		_blowingAirRenderer.enabled = turnOn;
	}
}
