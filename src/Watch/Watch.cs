/*
 * Stores both hand angles, receives each new target time from TimeSetterGUI and turns it into an
 * accepted angle range per hand. CheckIfHandsArePlacedCorrect compares the stored angles with
 * those ranges. On a match it starts the watch animation and sound and raises the static
 * startRewardAnimationEvent. Clockwise angles are negative.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Watch : MonoBehaviour
{
  public enum WatchHandSize
  {
    Big,
    Small
  }

  public delegate void StartRotateAnimation();

  public static event StartRotateAnimation startRewardAnimationEvent;
  
  [SerializeField]
  private Transform _bigHand;

  [SerializeField]
  private Transform _smallHand;

  [SerializeField]
  private Animator _bigWatchAnimator;

  private float _smallHandAngle;
  private float _bigHandAngle;
  
  private float _bigHandMinimumValue;
  private float _bigHandMaxmimumValue;
  
  private float _smallHandMinimumValue;
  private float _smallHandMaxmimumValue;

  // 9 hours is a special case, since it turns around
  private bool _useSpecial9HourCase;

  private AudioSource _thisAudioSource;

  void Awake()
  {
    _thisAudioSource = GetComponent<AudioSource>();
  }
  
  // Use this for initialization
  void Start()
  {
    _bigHandAngle = GameController.Instance.GetHandOnWatchAngel(WatchHandSize.Big);
    _smallHandAngle = GameController.Instance.GetHandOnWatchAngel(WatchHandSize.Small);
    
    SetAngelForSmallVersionOfHand(WatchHandSize.Big, _bigHandAngle);   
    SetAngelForSmallVersionOfHand(WatchHandSize.Small, _smallHandAngle);

    TimeSetterGUI.Instance.newTimeEvent += CalculateMaximumAndMinimumValuesForHands;

    _useSpecial9HourCase = false;
  }

  public void SetAngelForSmallVersionOfHand(WatchHandSize size, float angel)
  {
    switch (size)
    {
      case WatchHandSize.Small:
      {
        _smallHandAngle = angel;
        _smallHand.localRotation = Quaternion.Euler(0.0f, 0.0f, angel);
      }
        break;
      
      case WatchHandSize.Big:
      {
        _bigHandAngle = angel;
        _bigHand.localRotation = Quaternion.Euler(0.0f, 0.0f, angel);
      }
        break;
    }
  }

  public float GetAngelForSmallVersionOfHand(WatchHandSize size)
  {
    float returnValue = 0.0f;

    switch (size)
    {
      case WatchHandSize.Small:
        returnValue = _smallHandAngle;
        break;
      
      case WatchHandSize.Big:
        returnValue = _bigHandAngle;
        break;
    }

    return returnValue;
  }

  public void CheckIfHandsArePlacedCorrect()
  {
    // Both bounds are strict, so an angle exactly on a limit counts as wrong.
    bool isBigHandCorrect = (_bigHandMinimumValue < _bigHandAngle) && (_bigHandAngle < _bigHandMaxmimumValue);
    bool isSmallHandCorrect = (_smallHandMinimumValue < _smallHandAngle) && (_smallHandAngle < _smallHandMaxmimumValue);

    if (_useSpecial9HourCase) 
    {
      // In the 9-hour case the range marks the rejected band, so any angle outside (-260, 80)
      // counts as correct, including -270 and 90.
      isSmallHandCorrect = !isSmallHandCorrect;
    }
    
    if (isBigHandCorrect && isSmallHandCorrect)
    {
      // The direction is picked here at random and apart from each hand's own random spin.
      int value = Random.Range(0, 2);
      _bigWatchAnimator.SetBool("Clockwise", value == 0);
      _bigWatchAnimator.SetTrigger("Rotate");
      _thisAudioSource.Play();
      
      if (startRewardAnimationEvent != null)
      {
        startRewardAnimationEvent();
      }
    }
  }

  private void CalculateMaximumAndMinimumValuesForHands(int hour, int minute)
  {
    // A zero minute wants the big hand near 0, and any other minute wants it near -180.
    if (minute == 0)
    {
      _bigHandMinimumValue = -10.0f;
      _bigHandMaxmimumValue = 10.0f;
    }
    else
    {
      _bigHandMinimumValue = -190.0f;
      _bigHandMaxmimumValue = -170.0f;
    }

    // For example, hour 3 gives -90, and hour 10 gives -300, which is below -270 and becomes 60.
    float handValue = (hour / 12.0f) * 360.0f * -1.0f;
    if (handValue < -270.0f)
    {
      handValue = handValue + 360.0f;
    }

    if (hour == 9)
    {
       _smallHandMinimumValue = minute == 1 ? 65.0f : -260.0f;
       _smallHandMaxmimumValue = minute == 1 ? 85.0f : 80.0f;
      
      _useSpecial9HourCase = !(minute == 1);
    }
    else
    {
      _useSpecial9HourCase = false;
      
      // For example, at hour 3 the range is (-100, -80) when minute is not 1, and (-110, -100)
      // when minute is 1.
      _smallHandMinimumValue = minute == 1 ? handValue - 20.0f : handValue - 10.0f;
      _smallHandMaxmimumValue = minute == 1 ? handValue - 10.0f : handValue + 10.0f;
    }
  }
}
