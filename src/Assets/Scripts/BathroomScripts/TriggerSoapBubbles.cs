/*
 * Passes ShowSoapBubbles calls on to the Shower found on this object or a parent.
 */
using UnityEngine;

public class TriggerSoapBubbles : MonoBehaviour
{
	private Shower _thisShower;
	
	void Awake ()
	{
		_thisShower = GetComponentInParent<Shower>();
	}

	public void ShowSoapBubbles()
	{
		_thisShower.SoapBubbleReachEnd();
	}
}
