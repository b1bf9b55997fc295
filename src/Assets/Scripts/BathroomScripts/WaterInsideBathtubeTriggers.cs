/*
 * Enables or disables its own BoxCollider2D whenever GameController raises
 * changeObjectCollidersEvent.
 */
using UnityEngine;

public class WaterInsideBathtubeTriggers : MonoBehaviour 
{
	private BoxCollider2D _thisBoxCollider2D;

	void Awake ()
	{
		_thisBoxCollider2D = GetComponent<BoxCollider2D>();
	}

	void Start ()
	{
		GameController.Instance.changeObjectCollidersEvent += EnableCollider;
	}

    public void BeginningOfAnimation()
    {

    }

    public void EndOfAnimation()
    {

    }

	public void BathTubeContainWater()
	{

	}

	void EnableCollider(bool enable)
	{
		if(_thisBoxCollider2D != null)
			_thisBoxCollider2D.enabled = enable;
	}
}
