/*
 * Lets the player rotate one watch hand by dragging it. The angle comes from the pointer's world
 * position, and it is mirrored to the Watch's small copy of that hand. On release the angle is
 * saved in GameController and the Watch checks whether both hands match the target time. After the
 * reward event, the hand spins for four seconds and then asks TimeSetterGUI for a new time.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandOnWatch : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
  [SerializeField]
  private Watch.WatchHandSize _thisHandSize;

  private Vector3 _draggingPosition;
  private float _angelForHand;
  private Watch _thisWatch;
  private AudioSource _thisAudioSource;
  
  private bool _shouldHandTurnAround;
  private bool _turnClockwise;
  private float _startTime;
  

  void Awake()
  {
    _thisWatch = GetComponentInParent<Watch>();
    _thisAudioSource = GetComponent<AudioSource>();
    _thisAudioSource.loop = true;
  }

  void OnEnable()
  {
    // Re-enabling restores the angle that Watch last stored for this hand.
    _angelForHand = _thisWatch.GetAngelForSmallVersionOfHand(_thisHandSize);
    SetAngelForThisHand(_angelForHand);
  }

  // Use this for initialization
	void Start () 
  {
    Watch.startRewardAnimationEvent += StartTurnHandAroundAnimation;
	}

  void OnDestroy()
  {
    // The event is static, so unsubscribing stops it from calling this hand after it is destroyed.
    Watch.startRewardAnimationEvent -= StartTurnHandAroundAnimation;
  }

  void Update()
  {
    if (_shouldHandTurnAround)
    {
      if (_turnClockwise)
      {
        // At 180 degrees per second over the 4-second animation, the hand makes about two full
        // turns.
        _angelForHand = (_angelForHand - 180.0f * Time.deltaTime);
      }
      else
      {
        _angelForHand = (_angelForHand + 180.0f * Time.deltaTime);       
      }
      
      SetAngelForThisHand(_angelForHand);

      if (Time.time - _startTime > 4.0f)
      {
        _shouldHandTurnAround = false;
        TimeSetterGUI.Instance.GenerateNewTime();
      }
    }
  }

  public void OnBeginDrag(PointerEventData eventData)
  {
    _thisAudioSource.Play();
  }
  
  public void OnDrag(PointerEventData eventData)
  {
    _draggingPosition = Camera.main.ScreenToWorldPoint(eventData.position);
    _draggingPosition.z = 0.0f;
    
    _angelForHand = CalculateDraggingAngel(_draggingPosition);
    SetAngelForThisHand(_angelForHand);

    UpdateSmallHand(_angelForHand);
  }
  
  public void OnEndDrag(PointerEventData eventData)
  {
    GameController.Instance.SetHandOnWatchAngel(_thisHandSize, _angelForHand);
    _thisWatch.CheckIfHandsArePlacedCorrect();
    _thisAudioSource.Stop();
  } 

  private void SetAngelForThisHand(float angel)
  {
    transform.localRotation = Quaternion.Euler(0.0f, 0.0f, angel);
  }
  
  private void UpdateSmallHand(float angel)
  {
    _thisWatch.SetAngelForSmallVersionOfHand(_thisHandSize, angel);
  }

  private void StartTurnHandAroundAnimation()
  {
    int value = Random.Range(0, 2);
    _turnClockwise = value == 0;

    _shouldHandTurnAround = true;
    _startTime = Time.time;
  }

  private float CalculateDraggingAngel(Vector3 dragingPoint)
  {
    // The angle is measured around the world origin, not the hand's pivot. A pointer at (0, 1)
    // gives 90 - 90 = 0, so the hand is unrotated, while (1, 0) gives -90, a quarter turn
    // clockwise.
    return Mathf.Atan2(dragingPoint.y, dragingPoint.x) * (180.0f / Mathf.PI) - 90.0f;
  }
}
