/*
 * Snaps a vinyl record dropped on this holder into place. It subscribes to the ReceiveDropEffect
 * drop event, turns the record to 270 degrees around z, and marks it as placed on the holder. It
 * then moves the record to this holder's position plus an offset chosen by the record's color.
 */
using UnityEngine;

public class VinylHolder : MonoBehaviour {

	private ReceiveDropEffect _thisVinylHolder;

	[SerializeField]
	private Vector3 _redRecordOffsetPosition;
	[SerializeField]
	private Vector3 _greenRecordOffsetPosition;
	[SerializeField]
	private Vector3 _blueRecordOffsetPosition;
	[SerializeField]
	private Vector3 _yellowRecordOffsetPosition;

	private Vector3 _rotatedVector = new Vector3(0.0f, 0.0f, 270.0f);

	void Awake(){
		_thisVinylHolder = GetComponent<ReceiveDropEffect>();
	}

	void Start () {
		_thisVinylHolder.dropObjectEvent += PlaceRecordOnHolder;
	}
	
	private void PlaceRecordOnHolder(GameObject go){
		VinylRecord record = go.GetComponent<VinylRecord>();
		go.transform.rotation = Quaternion.Euler(_rotatedVector);
		record.PlacedOnHolder();
		// Only Red, Green, Blue and Yellow have offsets; a record of any other FuzzyColor keeps
		// the position it was dropped at.
		switch(record.ColorOfThisVinylRecord){
			case FuzzyColor.Red:
				go.transform.position = transform.position + _redRecordOffsetPosition;
				break;
			case FuzzyColor.Green:
				go.transform.position = transform.position + _greenRecordOffsetPosition;
				break;
			case FuzzyColor.Blue:
				go.transform.position = transform.position + _blueRecordOffsetPosition;
				break;
			case FuzzyColor.Yellow:
				go.transform.position = transform.position + _yellowRecordOffsetPosition;
				break;
		}
	}	
}
