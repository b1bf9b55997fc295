/*
 * Exposes an inspector-set FuzzyColor for a movable object.
 */
using UnityEngine;


public class MovableObjectWithColor : MonoBehaviour {

	[SerializeField] private FuzzyColor _thisFuzzyColor;
	public FuzzyColor FuzzyColor { get { return _thisFuzzyColor; } }

}
