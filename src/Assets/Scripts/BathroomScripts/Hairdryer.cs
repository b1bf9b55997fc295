using UnityEngine;

public class Hairdryer : MonoBehaviour, IChangeSprite
{
	private Animator _thisAnimator;
	private SpriteRenderer _blowingAirRenderer;

	void Awake ()
    {
		_thisAnimator = GetComponentInChildren<Animator>();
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

		if(fuzzy.LastUsedFuzzyDirection == FuzzyDirection.Left)
		{
			Vector3 scale = transform.localScale;
			scale.x *= -1f;
			transform.localScale = scale;
		}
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
