/*
 * Swaps the yarn sprite as the IChangeSprite target of its MovableObject: an update shows the
 * knitting sprite, whatever the Fuzzy or drop flag. Removal shows the normal sprite, which Awake
 * also sets.
 */
using UnityEngine;

public class Yarn : MonoBehaviour, IChangeSprite {

	[SerializeField]
	private Sprite _yarnNormal;
	[SerializeField]
	private Sprite _yarnKnitting;

	private SpriteRenderer _thisSpriteRenderer;

	void Awake () {
		_thisSpriteRenderer = GetComponent<SpriteRenderer>();
		ShowKnittingYarn(false);
	}

	void Start () {
		GetComponent<MovableObject>().SetChangeSprite(this);
	}

	public void ChangeSpriteUpdate(Fuzzy fuzzy, bool wasDropped){
		ShowKnittingYarn(true);
	}

	public void ChangeSpriteOnRemove(){
		ShowKnittingYarn(false);
	}

	private void ShowKnittingYarn(bool show){
		_thisSpriteRenderer.sprite = show ? _yarnKnitting : _yarnNormal;
	}
}
