/*
 * On a pointer click, fires the Reset animator trigger, then raises resetEvent if anything has
 * subscribed to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ResetButton : MonoBehaviour, IPointerClickHandler {

	public delegate void Reset();
	public event Reset resetEvent;

	private Animator _thisAnimator;

	void Awake(){
		_thisAnimator = GetComponent<Animator>();
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		_thisAnimator.SetTrigger("Reset");
		if(resetEvent != null)
			resetEvent();
	}
}
