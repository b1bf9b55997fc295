/*
 * Shows an activity panel in two steps. A click, when allowed, or a Fuzzy through
 * ActiateActivityButtonFromFuzzy slides in a GUI button via the Animator's MoveIn bool, turns the
 * collider off and blocks door and background clicks in GameController. The button slides out
 * after _showingTimeForActivityButton seconds or when a drag starts, and those blocks are lifted.
 * Pressing the button runs ShowActivity, which activates the activity object at a fixed position,
 * locks dragging and raises triggeredActivity. HideActivity reverses this and raises
 * hidedActivity.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ObjectWithActivity : MonoBehaviour, IPointerClickHandler, IBeginDragHandler
{

  public delegate void Activity();

  public event Activity triggeredActivity;
  public event Activity hidedActivity;

  [SerializeField]
  private GameObject _GameObjectWithActivity;
  [SerializeField]
  private GUIController.ChangePanelContent _contentPanelForThisActivity;

  [SerializeField]
  private Vector3 _activityPosition = new Vector3(0, 0, -0.05f);

  private BoxCollider2D _thisBoxCollider2D;
  private Button _thisGUIButton;
  private Image _thisGUIButtonImage;
  private Animator _thisButtonAnimator;
  private bool _isShowingActivityButton;
  private float _startTime;

  [SerializeField]
  private float _showingTimeForActivityButton;
  [SerializeField]
  private bool _canBeActivatedByClicking;
  private MovableObject _thisMovableObject;
  [SerializeField]
  private AudioClip _openSound;
  private AudioSource _thisAudioSource;

  private Fuzzy _lastUsedFuzzy;


  public GUIController.ChangePanelContent ContentForThisPanel
  {
    get { return _contentPanelForThisActivity; }
  }
  
  void Awake ()
  {
    // The activity object, a child Button with an Image and a child Animator must all exist, since
    // Awake uses them without checks.
    _GameObjectWithActivity.SetActive(false);
    _thisBoxCollider2D = GetComponent<BoxCollider2D>();
    _thisGUIButton = GetComponentInChildren<Button>();
    _thisGUIButtonImage = _thisGUIButton.GetComponent<Image>();
    _thisButtonAnimator = GetComponentInChildren<Animator>();
    _isShowingActivityButton = false;

    _thisGUIButton.onClick.AddListener(ShowActivity);
    _thisGUIButton.transform.localScale = Vector3.zero;
    _thisMovableObject = GetComponent<MovableObject>();

    _thisAudioSource = GetComponent<AudioSource>();

    _thisButtonAnimator.enabled = true;
  }
	
	void Start ()
	{
	  GameController.Instance.changeObjectCollidersEvent += EnableBothColliderAndUIButton;
	}
	
	void Update ()
	{
	  // Example: if the button is shown at Time.time 12.0 with a 3-second showing time, it slides
	  // out on the first frame after 15.0.
	  if (_isShowingActivityButton && Time.time - _startTime > _showingTimeForActivityButton)
	  {
	    MoveActivityButtonIn(false);
	    EnableCollider(true);
	    GameController.Instance.canClickOnDoors = true;
      GameController.Instance.canClickOnChangeBackgroundButton = true;
	  }
	}

  #region INTERFACE

  public void OnBeginDrag(PointerEventData eventData)
  {
    if (_isShowingActivityButton)
    {
      // Unlike the timeout, a drag also hides the button image until it is next activated.
      _thisGUIButtonImage.enabled = false;
      MoveActivityButtonIn(false);
      EnableCollider(true);
      GameController.Instance.canClickOnDoors = true;
      GameController.Instance.canClickOnChangeBackgroundButton = true;
    }
  }

  public void OnPointerClick(PointerEventData eventData)
  {
    if (_canBeActivatedByClicking)
    {
      ActivateActivityButton();
    }
  }

  #endregion



  private void ActivateActivityButton()
  {
    _thisGUIButtonImage.enabled = true;
    MoveActivityButtonIn(true);
    _startTime = Time.time;
    EnableCollider(false);
    GameController.Instance.canClickOnDoors = false;
    GameController.Instance.canClickOnChangeBackgroundButton = false;
  }

  public void ActiateActivityButtonFromFuzzy(Fuzzy fuzzy)
  {
    _lastUsedFuzzy = fuzzy;
    // The Fuzzy's colliders stay off until the button slides out, when MoveActivityButtonIn calls
    // UpdateCollidersAfterActivity on it.
    _lastUsedFuzzy.EnableColliders(false);
    ActivateActivityButton();
  }

  private void MoveActivityButtonIn(bool moveIn)
  {
    _thisButtonAnimator.SetBool("MoveIn", moveIn);
    _isShowingActivityButton = moveIn;

    // For objects not activated by clicking, _lastUsedFuzzy must already be set by
    // ActiateActivityButtonFromFuzzy, because every slide-out calls it, including the one in
    // ShowActivity.
    if (!moveIn && !_canBeActivatedByClicking)
    {
      _lastUsedFuzzy.UpdateCollidersAfterActivity();
    }
  }

  private void EnableBothColliderAndUIButton(bool enable)
  {
    if(_thisGUIButton != null)
      _thisGUIButton.interactable = enable;
      
    EnableCollider(enable);
  }

  private void EnableCollider(bool enable)
  {
    if (_thisBoxCollider2D != null)
      _thisBoxCollider2D.enabled = enable;
  }

  private void ShowActivity()
  {

    // The collider and click blocks from ActivateActivityButton stay in place while the activity
    // shows; HideActivity lifts them.
    MoveActivityButtonIn(false);

    GUIController.Instance.TurnButtonToExitButton();

    GameController.Instance.SelectThisActivity(this);

    _thisGUIButton.interactable = false;

    transform.rotation = Quaternion.identity;

    if(_thisMovableObject != null)
      _thisMovableObject.isAllowedToBeDragged = false;

    // The object is mirrored only when a Fuzzy that reports itself mirrored holds it; otherwise
    // its scale is reset to one.
    transform.localScale = CheckIfAcivityShouldBeMirrored() ? new Vector3(-1, 1, 1) : Vector3.one;

    // This is a world position, so the panel appears at the same place wherever the object stands.
    _GameObjectWithActivity.transform.position = _activityPosition;

    _GameObjectWithActivity.SetActive(true);

    // Needs an AudioSource on this object, which Awake fetches without a check.
    _thisAudioSource.PlayOneShot(_openSound);

    if(triggeredActivity != null)
      triggeredActivity();
  }

  private bool CheckIfAcivityShouldBeMirrored()
  {
    if (_thisMovableObject != null)
    {
      Fuzzy holdingFuzzy = _thisMovableObject.ThisObjectIsHoldByFuzzy;
      return holdingFuzzy != null && holdingFuzzy.IsFuzzyMirrored();
    }
      
    return false;
  }

  public void HideActivity()
  {
    _GameObjectWithActivity.SetActive(false);
    GameController.Instance.canClickOnDoors = true;
    GameController.Instance.canClickOnChangeBackgroundButton = true;

  	if(_thisMovableObject != null)
      _thisMovableObject.isAllowedToBeDragged = true;

    EnableCollider(true);
    _thisGUIButton.interactable = true;

    if(hidedActivity != null)
      hidedActivity();
	}
}
