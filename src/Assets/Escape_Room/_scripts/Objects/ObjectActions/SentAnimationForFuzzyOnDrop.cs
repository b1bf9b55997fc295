/*
 * Registers with the MovableObject on the same object in Start and answers every Fuzzy drop with
 * the inspector-set action, whichever Fuzzy it is.
 */
using UnityEngine;
public class SentAnimationForFuzzyOnDrop : MonoBehaviour, IFuzzyActionOnDrop
{
  [SerializeField]
  private FuzzyOnDropAction _thisAnimationOnDrop;

  private MovableObject _thisMovableObject;

  private void Awake()
  {
    _thisMovableObject = GetComponent<MovableObject>();
  }

  private void Start()
  {
    _thisMovableObject.SetDropOnFyzzy(this);
  }

  public FuzzyOnDropAction DroppedOnFuzzy(Fuzzy fuzzy)
  {
    return _thisAnimationOnDrop;
  }
}
