/*
 * Makes a bath toy bob up and down while isInBathTub is set. The first floating frame records its
 * height as the rest point, and starting a drag clears that rest point so the toy picks up a new
 * one next time it floats.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BathroomToy : MonoBehaviour, IBeginDragHandler
{
	[HideInInspector]
	public bool isInBathTub;

	private Transform _thisTransform;

	[SerializeField] private float amplitude;
	[SerializeField] private float speed;
	private float _yPosition;
	private float _newYPosition;
	private bool _hasRestPosition;

	void Awake()
	{
		_thisTransform = transform;
	}

	void Update()
	{
		if(isInBathTub)
		{
			if(!_hasRestPosition)
			{
				_yPosition = _thisTransform.position.y;
				_hasRestPosition = true;
			}
			// Time.time is global, so the phase does not restart after each drag; with amplitude
			// 0.1 the toy's y stays within rest ± 0.1.
			_newYPosition = _yPosition + amplitude * Mathf.Sin(speed * Time.time);
			_thisTransform.position = new Vector3(_thisTransform.position.x, _newYPosition, _thisTransform.position.z);
		}
	}
		
	public void OnBeginDrag(PointerEventData eventData)
	{
		isInBathTub = false;
		_hasRestPosition = false;
	}
}
