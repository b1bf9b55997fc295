using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Script is placed on the 'FuzzyHolder' prefab. It is used for any kind of interaction, that the Fuzzies have with objects
/// in the room. They are movable and will have specific animations on the Interactive Objects. It will also play different
/// animations. It has specific areas on the Fuzzy, that will be inactive for the Interactive objects.
/// </summary>
public class Fuzzy : MonoBehaviour, IEndDragHandler, IBeginDragHandler, IDragHandler, IDropHandler, IPointerClickHandler {
    /////--- Serialized Variables ---/////

    [SerializeField] private FuzzyName _nameOfThisFuzzy;

    [Header("Colliders")]
    [SerializeField] private BoxCollider2D _headCollider;
    [SerializeField] private BoxCollider2D _bodyCollider;
    [SerializeField] private BoxCollider2D _feetCollider;

    [Header("Positions")]
    [SerializeField] private float _layingInBedHeadColliderXCoorOffset = 0f;
    [SerializeField] private float _inBathHeadColliderYCoorOffset = 0f;
    [SerializeField] private float _sittingToTheLeftSideHeadXCoorOffset = 0f;
    [SerializeField] private float _sittingToTheLeftSideBodyXCoorOffset = 0f;


    /////--- Private Variables ---/////

    private Vector2 _normalHeadColliderOffset, _normalBodyColliderOffset;
    private float _negativHeadColliderXCoor;

    private bool _haveBeenEnabled;

    private FuzzyAnimationController _thisFuzzyAnimationController;

    private bool _isCurrentlyPlacedOnObject;
    private bool _ignoreColliderOnObject;
    private IFuzzyInteractiveObject _lastPlacedOnObject;

    private FuzzyOnDropAction _currentFuzzyOnDropAction;
    private MovableObject _objectFuzzyIsHolding;

    private bool _fuzzyIsHoldingAnObject;
    private bool _isLayingInBed;
    private bool _isFuzzySleeping;
    private bool _isInBath;
    private bool _isFuzzyWashingHands;
    private bool _isFuzzySitting;

    private Vector3 _movementVector;

    // falling
    private bool _shouldFall, _ignoreFall, _isBeingDragged, _hasTouchedGround;
    private float _fallSpeed = 5f;
    private Vector3 _fallVector;
    private float _fallOffset, _lowerLimit;

    // Special collisions
    private SetLayerOnCollision _lastUsedSetLayerOnCollision = null;


    /////--- Properties ---/////

    public FuzzyName NameOfFuzzy { get { return _nameOfThisFuzzy; } }
    public FuzzyDirection LastUsedFuzzyDirection { get { return _thisFuzzyAnimationController.LastUsedFuzzyDirection; } }

    // Properties for interaction with Interactive Objects
    public bool IsCurrentlyPlacedOnObject { get { return _isCurrentlyPlacedOnObject; } }


    private void Awake() {
        // caching private variables
        _thisFuzzyAnimationController = GetComponentInChildren<FuzzyAnimationController>();

        // default state -> Fuzzy not placed on any Interactive Object
        _isCurrentlyPlacedOnObject = false;
        _ignoreColliderOnObject = false;
        _fuzzyIsHoldingAnObject = false;
        _isFuzzySleeping = false;

        // cache the original positions of the colliders for later use
        _normalHeadColliderOffset = _headCollider.offset;
        _normalBodyColliderOffset = _bodyCollider.offset;

        // Mirror of the bed offset for laying facing left; an offset of 0.4 gives -0.4.
        // ShowFuzzyNotOverObject restores the cached offsets after placements overwrite them.
        _negativHeadColliderXCoor = _layingInBedHeadColliderXCoorOffset * -1;

        // Built once here, so changing _fallSpeed later does not change the fall. At 5 units per
        // second, a 0.02 s frame drops 0.1 units.
        _fallVector = new Vector3(0, -_fallSpeed, 0);
        // A fall stops once y is below -3.3, even if no SetLayerOnCollision trigger was reached.
        _lowerLimit = -3.3f;
    }

    // Use this for initialization
    private void Start() {
        // add delegate, so the colliders can be enable/disable through the GameController
        GameController.Instance.changeObjectCollidersEvent += EnableColliders;

        // adding this fuzzy to the available fuzzies the FuzzyPanelController can control
        FuzzyPanelController.Instance.AddFuzzy(_nameOfThisFuzzy, this);

        _lastPlacedOnObject = null;

        // add delegate, so that the sounds can be enabled/disabled
        GameController.Instance.enableFuzzyAnimationsEvent += UpdateSoundIfFuzzyIsInCurrentRoom;
    }

    /// <summary>
    /// The check runs after the move, so the Fuzzy may end slightly below the lower limit.
    /// </summary>
    private void Update() {
        // is the Fuzzy supposed to fall?
        if (_shouldFall) {
            transform.Translate(_fallVector * Time.deltaTime);

            // is the Fuzzy still not touching the ground?
            if (transform.position.y < _lowerLimit) {
                // Fuzzy have now touched the ground
                _shouldFall = false;
            }
        }
    }

    /// <summary>
    /// Method is used to set the Fuzzy to be drop-able/grab-able
    /// </summary>
    public void EnableFuzzy(bool enable) {
        _thisFuzzyAnimationController.EnableFuzzy(enable);
        // Set before EnableColliders, which ANDs every collider with it; no collider turns on
        // before EnableFuzzy(true).
        _haveBeenEnabled = enable;
        EnableColliders(enable);
        // Cancels any fall in progress. The next drag clears _ignoreFall again.
        _ignoreFall = true;
        _shouldFall = false;
    }

    /// <summary>
    /// Method is used to reset all sprite animations and revert them back to their default state. Used for resetting Fuzzies
    /// if the room has been changed. It also reverts the Fuzzy back to standing, instead of sleeping.
    /// </summary>
    public void ResetFuzzyAnimations() {
        _thisFuzzyAnimationController.StopFuzzyDance();
        _thisFuzzyAnimationController.MakeFuzzySleeping(false);
        _isFuzzySleeping = false;
    }

    /// <summary>
    /// Method is used to change the costumes between the day and night time
    /// </summary>
    public void UseDayClothesForFuzzy(bool useDayClothes) {
        _thisFuzzyAnimationController.UseDayClothesForFuzzy(useDayClothes);
    }

    /// <summary>
    /// Eventsysten method -> Method is call at the start of when the Fuzzy is being dragged.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData) {
        // tell the GUI controller, that the Fuzzy has been selected, so that the GUI can fade the opacity of the Fuzzy choice buttons
        FuzzyPanelController.Instance.StartedDraggingFuzzy(_nameOfThisFuzzy);

        // we want to ignore all Interactive Objects, when we are dragging the Fuzzy
        EnableColliders(false);
        _ignoreColliderOnObject = false;

        // Drawn on the moved-Fuzzy layer while dragged; FuzzyLanded sets the layer again on
        // landing unless the Fuzzy is placed.
        SetSortingLayerForFuzzy(SortingLayers.MovedFuzzy, true);

        // Dragging off an interactive object releases it first, restoring the flags, collider
        // offsets and normal pose.
        if (_isCurrentlyPlacedOnObject) {
            _ignoreColliderOnObject = true;
            ShowFuzzyNotOverObject();
        }

        // Turns off the held object's collider for the drag; OnEndDrag turns it back on.
        UpdateHoldingObject(true);

        // A new drag stops any fall and clears _ignoreFall, so the drop falls unless a placement
        // method sets it again.
        _shouldFall = false;
        _ignoreFall = false;

        _isBeingDragged = true;
        // Arms the first-landing handling in FuzzyLanded (bed jump and held-object refresh).
        _hasTouchedGround = false;
    }

    /// <summary>
    /// Eventsystem method -> When the Fuzzy is being dragged, then Unity will use this method to place the Fuzzy at the
    /// position of the finger on the screen. Already here, we want to limit how far the Fuzzy can be dragged to, so they
    /// cannot be dragged outside the room.
    /// </summary>
    public void OnDrag(PointerEventData eventData) {
        // Only x is clamped; y follows the pointer. A pointer at world x 9.2 puts the Fuzzy at
        // 7.5.
        _movementVector = GameController.Instance.ConvertScreenToWorldCoordinate(eventData.position);

        _movementVector.x = Mathf.Clamp(_movementVector.x, -7.5f, 7.5f);

        transform.position = _movementVector;
    }

    /// <summary>
    /// Eventsystem method -> When the Fuzzy have been dropped, then Unity will use this method to set the Fuzzy in a non-moving
    /// state, for the GUI to know. The Fuzzy also activates his colliders again, since they where disable by the OnBeginDrag method,
    /// above this method.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData) {
        // tell the GUI controller, that the Fuzzy has been released
        GameController.Instance.SetFuzzyToBeingDragged(false);

        // enable colliders again, unless the Fuzzy have been placed on an object
        if (!_isCurrentlyPlacedOnObject) {
            EnableColliders(true);
        }

        UpdateHoldingObject(false);

        // Unity sends OnDrop to the target before OnEndDrag, so a placement that set _ignoreFall
        // has already run and the Fuzzy stays put; otherwise it starts falling.
        if (!_ignoreFall) {
            _shouldFall = true;
        }

        _isBeingDragged = false;
    }

    /// <summary>
    /// Eventsystem method -> Method is used to find out, what kind of object has been placed on the Fuzzy
    /// </summary>
    public void OnDrop(PointerEventData eventData) {
        if (eventData.pointerDrag != null) {

            // get the MovableObject
            MovableObject mo = eventData.pointerDrag.GetComponent<MovableObject>();

            // object is a MovableObject?
            if (mo != null) {
                // is the Fuzzy currently occupied by doing other activities?
                if (!_fuzzyIsHoldingAnObject && !_isLayingInBed && !_isInBath && !_isFuzzyWashingHands &&
                    !_thisFuzzyAnimationController.IsJumping) {

                    // assign this object at this current moment, so the Fuzzy can use it and the Fuzzy Animations can be updated correctly
                    _objectFuzzyIsHolding = mo;

                    // assign the object with the current Fuzzy, so the Object knows with which Fuzzy it was placed with
                    _currentFuzzyOnDropAction = _objectFuzzyIsHolding.PlacedObjectOnFuzzy(this);

                    // show the Fuzzy holding the object
                    PlaceObjectOnFuzzy(_currentFuzzyOnDropAction, _objectFuzzyIsHolding);
                }
            }
            else { // object is not a MovableObject. It might be the Fuzzy clothes :D
                   // get the FuzzyClothes script
                FuzzyClothes fc = eventData.pointerDrag.GetComponent<FuzzyClothes>();

                // is it the FuzzyClothes?
                if (fc != null) {
                    fc.DroppedClothesOnFuzzy(this);
                }                
            }
        }
    }

    /// <summary>
    /// Eventsystem method -> Method is used to find out when the Fuzzy have become mouse clicked/finger touched.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        // is Fuzzy laying in bed, then toggle between sleeping and awake.
        if (_isLayingInBed) {
            // Clicks only matter in bed, where each click toggles sleep.
            MakeFuzzySleep(!_isFuzzySleeping);
        }
    }

    /// <summary>
    /// Method is used to change animation of the Fuzzy, when the Fuzzy is holding an object. After the change, the colliders
    /// will also be updated.
    /// </summary>
    private void PlaceObjectOnFuzzy(FuzzyOnDropAction fuzzyAction, MovableObject mo) {
        _thisFuzzyAnimationController.GiveObjectToFuzzy(fuzzyAction, mo);

        // EnableColliders also keeps the body collider off through _fuzzyIsHoldingAnObject until
        // RemoveObjectFromFuzzy.
        _bodyCollider.enabled = false;
        _fuzzyIsHoldingAnObject = true;
    }

    /// <summary>
    /// Method is used to change animation of the Fuzzy, when the Fuzzy is not holding an object anymore. After the change,
    /// the colliders will also be updated.
    /// </summary>
    public void RemoveObjectFromFuzzy() {
        _thisFuzzyAnimationController.TakeObjectFromFuzzy();

        _bodyCollider.enabled = true;
        _fuzzyIsHoldingAnObject = false;

        _objectFuzzyIsHolding = null;
    }

    /// <summary>
    /// Method is used to set the colliders of the Fuzzy to be active with the Interactive objects in the room. If Fuzzy is
    /// currently placed on an object, the Fuzzy's feet will be set with disable colliders.
    /// </summary>
    public void UpdateCollidersAfterActivity() {
        EnableColliders(true);

        // A sitting Fuzzy keeps its feet collider off.
        if (_isFuzzySitting) {
            _feetCollider.enabled = false;
        }
    }

    /// <summary>
    /// Method is used to enable/disable the Fuzzy colliders (also called through the GameController delegate), and only have the colliders
    /// active, that needed to be active (set in the Inspector)
    /// </summary>
    public void EnableColliders(bool enable) {
        if (_headCollider != null) {
            _headCollider.enabled = (enable && _haveBeenEnabled);
        }

        if (_bodyCollider != null) {
            _bodyCollider.enabled = (enable && _haveBeenEnabled && !_fuzzyIsHoldingAnObject);
        }

        if (_feetCollider != null) {
            _feetCollider.enabled = (enable && _haveBeenEnabled);
        }
    }

    /// <summary>
    /// Method is used to make Fuzzy sit, is the Fuzzy is allowed to show this animation.
    /// </summary>
    public void ShowFuzzySitting(FuzzyDirection fd) {
        // While _ignoreColliderOnObject is set, this and the other pose methods below do nothing.
        if (!_ignoreColliderOnObject) {
            _thisFuzzyAnimationController.ShowFuzzySitting(fd);

            if (_fuzzyIsHoldingAnObject) {
                _objectFuzzyIsHolding.UpdateObjectForChangeSprite(false);
            }
        }
    }

    /// <summary>
    /// Method is used to make Fuzzy lay down, is the Fuzzy is allowed to show this animation. 
    /// </summary>
    public void ShowFuzzyLaying(FuzzyDirection fd) {
        if (!_ignoreColliderOnObject) {
            _thisFuzzyAnimationController.ShowFuzzyLaying(fd);
        }
    }

    /// <summary>
    /// Method is used to make Fuzzy take a bath, is the Fuzzy is allowed to show this animation.
    /// </summary>
    public void ShowFuzzyInBath() {
        if (!_ignoreColliderOnObject) {
            _thisFuzzyAnimationController.ShowFuzzyInBath();
        }
    }

    /// <summary>
    /// Method is used to make Fuzzy wash hands, is the Fuzzy is allowed to show this animation.
    /// </summary>
    public void ShowFuzzyWashingHands() {
        if (!_ignoreColliderOnObject) {
            _thisFuzzyAnimationController.ShowFuzzyWashingHands();
        }
    }

    /// <summary>
    /// Method is used to remove the Fuzzy from the Interactive Object and make the Fuzzy stand normal (sound is also removed)
    /// If the Fuzzy is currently placed on an Interactive Object, then we need to tell that Interactive Object, that the Fuzzy have
    /// been removed.
    /// </summary>
    public void ShowFuzzyNotOverObject() {
        // Only a placed Fuzzy notifies its object and wakes up; the flags, collider offsets and
        // pose below are reset in every case.
        if (_isCurrentlyPlacedOnObject) {
            _ignoreColliderOnObject = false;

            if (_lastPlacedOnObject != null) {
                _lastPlacedOnObject.RemoveFuzzyFromObject();
                // The flag is also cleared below, so a Fuzzy with no object reference still ends
                // up unplaced.
                _isCurrentlyPlacedOnObject = false;
                Debug.Log("after Remove: " + _lastPlacedOnObject.GetHashCode());
            }
            if (_isFuzzySleeping) {
                MakeFuzzySleep(false);
            }
        }

        _isCurrentlyPlacedOnObject = false;
        _isLayingInBed = false;
        _isInBath = false;
        _isFuzzyWashingHands = false;
        _isFuzzySitting = false;

        // default states and colliders are resetted
        _headCollider.offset = _normalHeadColliderOffset;
        _bodyCollider.offset = _normalBodyColliderOffset;

        // The next drop falls again.
        _ignoreFall = false;

        ShowFuzzyAsNormal();
    }

    /// <summary>
    /// Method is used to update the currently handled object for the animation and the colliders.
    /// </summary>
    private void UpdateHoldingObject(bool isDragging) {
        // Does nothing when not holding. While dragging, the held object's collider is off.
        if (_fuzzyIsHoldingAnObject) {
            _thisFuzzyAnimationController.UpdateFuzzyHoldingAnimation();
            _objectFuzzyIsHolding.EnableCollider(!isDragging);
            _objectFuzzyIsHolding.UpdateObjectForChangeSprite(false);
        }
    }

    /// <summary>
    /// Method is used to set the Fuzzy as normal, when Fuzzy is not being controlled.
    /// </summary>
    private void ShowFuzzyAsNormal() {
        _thisFuzzyAnimationController.ShowFuzzyAsNormal();

        if (_fuzzyIsHoldingAnObject) {
            _objectFuzzyIsHolding.UpdateObjectForChangeSprite(false);
        }
    }

    /// <summary>
    /// Method is used to update the reference of which Interactive Object, the Fuzzy is currently using for his current activity.
    /// </summary>
    private void SetLastPlacedOnObject(IFuzzyInteractiveObject interactiveObject) {
        _lastPlacedOnObject = interactiveObject;
        Debug.Log("Assign: " + _lastPlacedOnObject.GetHashCode());
    }


    /////--- Methods used by the Interactive Objects after the Fuzzy have been dropped on the Interactive Objects ---/////

    /// <summary>
    /// Method is used by the Interactive Objects, who have a seat available for the Fuzzy.
    /// </summary>
    public void PlaceFuzzyOnChair(FuzzyDirection fd, IFuzzyInteractiveObject interactiveObject) {

        // is the Fuzzy not already placed on an Interactive Object?
        if (!_isCurrentlyPlacedOnObject) {
            // The flag is set before the pose and the reference. A second placement while already
            // placed is ignored, here and in the other placement methods.
            _isCurrentlyPlacedOnObject = true;
            ShowFuzzySitting(fd);
            SetLastPlacedOnObject(interactiveObject);
            EnableColliders(true);

            // if on the left side, then change the collider placement, since the sprite is flipping itself horizontal
            if (fd == FuzzyDirection.Left) {
                // Only x changes and y keeps its current value; facing right keeps the existing
                // offsets.
                Vector2 fuzzyHeadColliderOffset = _headCollider.offset;
                fuzzyHeadColliderOffset.x = _sittingToTheLeftSideHeadXCoorOffset;
                _headCollider.offset = fuzzyHeadColliderOffset;

                Vector2 fuzzyBodyColliderOffset = _bodyCollider.offset;
                fuzzyBodyColliderOffset.x = _sittingToTheLeftSideBodyXCoorOffset;
                _bodyCollider.offset = fuzzyBodyColliderOffset;
            }

            _isFuzzySitting = true;
            _ignoreFall = true;
        }
    }

    /// <summary>
    /// Method is used by the Interactive Objects, who is holding the Fuzzy bathtube.
    /// </summary>
    public void PlaceFuzzyInBath(IFuzzyInteractiveObject interactiveObject) {

        // is the Fuzzy not already placed on an Interactive Object?
        if (!_isCurrentlyPlacedOnObject) {
            _isCurrentlyPlacedOnObject = true;
            SetLastPlacedOnObject(interactiveObject);

            // we want to disable all colliders, except for the head collider.
            EnableColliders(false);
            // In the bath only the head collider stays active. Its offset becomes (0,
            // _inBathHeadColliderYCoorOffset), so any x offset is dropped.
            _headCollider.enabled = true;
            _ignoreFall = true;

            _isInBath = true;

            // changing position of the head collider
            Vector2 fuzzyHeadColliderOffset = Vector2.zero;
            fuzzyHeadColliderOffset.y = _inBathHeadColliderYCoorOffset;

            _headCollider.offset = fuzzyHeadColliderOffset;
        }
    }

    /// <summary>
    /// Method is used by the Interactive Objects, who supports the possibility for the Fuzzy to wash its hands.
    /// </summary>
    public void PlaceFuzzyTooWashHands(IFuzzyInteractiveObject interactiveObject) {

        // is the Fuzzy not already placed on an Interactive Object?
        if (!_isCurrentlyPlacedOnObject) {
            _isCurrentlyPlacedOnObject = true;
            SetLastPlacedOnObject(interactiveObject);

            // we want to enable all the Fuzzy colliders
            EnableColliders(true);
            _ignoreFall = true;

            _isFuzzyWashingHands = true;
        }
    }

    /// <summary>
    /// Method is used to return, if the Fuzzy sprite are being mirrored.
    /// </summary>
    public bool IsFuzzyMirrored() {
        return _thisFuzzyAnimationController.IsFuzzyMirrored;
    }

    /// <summary>
    /// Method is used by an Interactive Object to update the Fuzzy's reference to the Interactive Object it is currently placed on.
    /// </summary>
    public void UpdateInteractiveObject(IFuzzyInteractiveObject interactiveObject) {
        SetLastPlacedOnObject(interactiveObject);
    }

    /// <summary>
    /// Method is used by the Interactive Objects, who is holding a bed for the Fuzzy. The method can tell the Fuzzy, if it needs
    /// to be mirrored, and also if the Fuzzy should has any heavy objects on his side (tv remote, cellphone).
    /// </summary>
    public void PlaceFuzzyOnBed(FuzzyDirection fd, IFuzzyInteractiveObject interactiveObject, Vector3 position) {

        // is the Fuzzy not already placed on an Interactive Object?
        if (!_isCurrentlyPlacedOnObject) {
            _isCurrentlyPlacedOnObject = true;
            ShowFuzzyLaying(fd);

            // if Fuzzy is holing an object, then we want to position the object correctly.
            if (_fuzzyIsHoldingAnObject) {
                _objectFuzzyIsHolding.PlaceObjectAtPosition(position);
            }

            SetLastPlacedOnObject(interactiveObject);

            // Makes clicks toggle sleep in OnPointerClick.
            _isLayingInBed = true;

            // we want to enable all the Fuzzy colliders, expect for the feet.
            EnableColliders(true);
            // Feet collider off in bed, as when sitting.
            _feetCollider.enabled = false;
            _ignoreFall = true;

            // changing position of the head collider
            Vector2 fuzzyHeadColliderOffset = Vector2.zero;
            // Directions other than Right and Left leave the head offset at (0, 0).
            switch (fd) {
                case FuzzyDirection.Right:
                    fuzzyHeadColliderOffset.x = _layingInBedHeadColliderXCoorOffset;
                    break;
                case FuzzyDirection.Left:
                    fuzzyHeadColliderOffset.x = _negativHeadColliderXCoor;
                    break;
            }

            _headCollider.offset = fuzzyHeadColliderOffset;
        }
    }

    /// <summary>
    /// Method is used to set the Fuzzy to "sleeping" or "not sleeping". It will also determine, if the Fuzzy should have sound on his animation.
    /// </summary>
    public void MakeFuzzySleep(bool shouldSleep) {
        _thisFuzzyAnimationController.MakeFuzzySleeping(shouldSleep);
        _isFuzzySleeping = shouldSleep;

        // if the Fuzzy should 'wake-up', then it needs to stop playing the sound that he also played when he was sleeping.
        if (!shouldSleep) {
            _thisFuzzyAnimationController.StopSound();
        }
    }

    /////--- Methods used by the Interactive Objects to update the position and sorting layer of the Fuzzy ---/////

    /// <summary>
    /// Method is used for updating the position of the Fuzzy, when placed on any Interactive Object
    /// </summary>
    public void SetFuzzyAtPosition(Vector3 pos) {
        transform.position = pos;
    }

    /// <summary>
    /// Method is used for updating the sorting layer of the Fuzzy, when placed on any Interactive Object.
    /// </summary>
    public void SetSortingLayerForFuzzy(SortingLayers sl, bool shouldUpdate) {
        _thisFuzzyAnimationController.SetSortingLayerForFuzzy(sl, shouldUpdate);
    }

    /// <summary>
    /// Method is called by the toilet, when there is a Fuzzy on his toilet placement. 
    /// </summary>
    public void PlayFuzzyToiletSound() {
        _thisFuzzyAnimationController.PlayRandomToiletSoundOnce();
    }

    /// <summary>
    /// Method is used to update the animation. Is called by the Nightstand, when a Cup is holding on it.
    /// </summary>
    public void FuzzyHoldsACup(Cup holdingCup) {
        _thisFuzzyAnimationController.FuzzyDrinksFromCup(holdingCup);
    }

    /// <summary>
    /// Physics method -> the Fuzzy trigger the Unity callback method, because it have a kinematic Rigidbody2D placed on him.
    /// This method is used to tell the Game controller, that the Fuzzy have reach another sorting layer, then he is allowed to place
    /// and move in. Method is also used to the Fuzzy, if he needs to jump on the bed the the Shower.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other) {
        FuzzyLanded(other, true);
    }

    /// <summary>
    /// Physics method -> the Fuzzy trigger the Unity callback method, because it have a kinematic Rigidbody2D placed on him.
    /// This method is used to check if the Fuzzy should fall down, when his colliders are no longer in something, that he can stand on.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other) {
        FuzzyLanded(other, false);
    }

    /// <summary>
    /// Method is used to stop the Fuzzy from falling when he is standing on a collider, and it is also used to update the sorting layer of the Fuzzy.
    /// </summary>
    private void FuzzyLanded(Collider2D other, bool entered) {
        _lastUsedSetLayerOnCollision = other.GetComponent<SetLayerOnCollision>(); // last been jumped to and we don't bother to check previous colliders, since we want to use the last one

        // A dragged Fuzzy ignores the triggers it passes through, and only SetLayerOnCollision
        // colliders stop a fall. Both enter and stay end up here, so resting on such a collider
        // keeps the fall stopped.
        if (!_isBeingDragged && _lastUsedSetLayerOnCollision != null) {
            _shouldFall = false;

            // if the Fuzzy is not currently laying down, then we set the sorting layer of the Fuzzy to the same as the collider he had entered
            if (!_isCurrentlyPlacedOnObject) {
                // A placed Fuzzy keeps the layer its interactive object gave it.
                SortingLayers sl = _lastUsedSetLayerOnCollision.GetSortingLayer;

                SetSortingLayerForFuzzy(sl, false);
            }

            // is this the first time, the Fuzzy is touching the ground? We want to know, if the Fuzzy needs to start making a jump for the bed or into the Shower
            if (entered && !_fuzzyIsHoldingAnObject && _lastUsedSetLayerOnCollision.UseFuzzyCollision) {
                // The bed jump happens only on the first contact after a drop, because
                // _hasTouchedGround is set below in the same call. The bath reacts on every entry
                // while not holding.
                switch (_lastUsedSetLayerOnCollision.GetFuzzyCollisionType) {
                    case FuzzyCollisionType.Bed:
                        // we disable the first jump when on the ground (handled in StartJumping)
                        if (!_hasTouchedGround) {
                            MakeFuzzyStartJumping();
                        }
                        break;
                    case FuzzyCollisionType.Bath:
                        Shower.Instance.FuzzyFallInToThisBath(this);
                        break;
                }
            }

            // The first landing after a drag refreshes the held object and turns its collider on.
            if (!_hasTouchedGround) {
                _hasTouchedGround = true;
                UpdateHoldingObject(false);
            }
        }
    }

    /// <summary>
    /// Method is used to determine if the Fuzzy can get clothes on, which is only when the Fuzzy is not placed on an Interactive Object.
    /// </summary>
    public bool CanFuzzyGetClothesOn() {
        // Also false while jumping, because MakeFuzzyStartJumping sets the placed flag.
        return !_isCurrentlyPlacedOnObject;
    }

    /// <summary>
    /// Method is used to make Fuzzy play jumping animation and disable all his colliders (no control from the player)
    /// </summary>
    private void MakeFuzzyStartJumping() {
        _isCurrentlyPlacedOnObject = true; // this ensures that no colliders will be enabled, if the EvenSystem generates a mouse click while the Fuzzy is jumping.
        _thisFuzzyAnimationController.ShowFuzzyJumping();
    }

    /// <summary>
    /// Method is called from the 'EnableFuzzyAnimations' enable delegate, if the GameController or MasterSoundController mute/un-mute the
    /// sounds off sound. Fuzzy can then stop/continue the sounds from the current animations
    /// </summary>
    private void UpdateSoundIfFuzzyIsInCurrentRoom(bool enable) {
        RoomName placementOfFuzzy = GameController.Instance.GetPlacementOfFuzzy(_nameOfThisFuzzy);

        // Only a Fuzzy in the room being shown changes its sound; enable false pauses it.
        if (placementOfFuzzy == GameController.Instance.CurrentRoomName) {
            _thisFuzzyAnimationController.PauseSound(!enable);
        }
    }
}
