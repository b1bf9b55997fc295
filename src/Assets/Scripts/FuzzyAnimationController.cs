using UnityEngine;

/// <summary>
/// This handles the animation for the Fuzzy's.
/// This handles what is done with the animations and such. such as making a Fuzzy sit or laying down in the bed.
/// </summary>
public class FuzzyAnimationController : MonoBehaviour
{
	// Enums
	public enum FuzzySide { Left, Right };
	public enum FuzzyBodyPart { LeftArm, RightArm, LeftLeg, RightLeg, Body }
	private Animator _thisAnimator;

	// Day and night clothes
	[Header("Clothes")]
	[SerializeField] private Sprite[] _dayClothes;
	[SerializeField] private Sprite[] _nightClothes;

	// Fuzzy GameObjects -- The visual body of the Fuzzy
	[Header("SpriteRenderer Body Parts")]
	[SerializeField] private GameObject _fuzzyTorso;
	[SerializeField] private GameObject _fuzzyLeftLeg;
	[SerializeField] private GameObject _fuzzyRightLeg;
	[SerializeField] private FuzzyRendererSorter _fuzzyObject;

	// part of the body of the fuzzy 
	[SerializeField, Header("SpriteRenderer Body Parts")]
	private FuzzyRendererSorter _leftArmF;
	[SerializeField] private FuzzyRendererSorter _rightArmF;
	[SerializeField] private FuzzyRendererSorter _leftFootF;
	[SerializeField] private FuzzyRendererSorter _rightFootF;

	// the parts the clothes should be on,
	[SerializeField, Header("Body Clothes Parts")]
	private FuzzyRendererSorter _leftArmClothesF;
	[SerializeField] private FuzzyRendererSorter _rightArmClothesF;
	[SerializeField] private FuzzyRendererSorter _leftFootClothesF;
	[SerializeField] private FuzzyRendererSorter _rightFootClothesF;
	[SerializeField] private FuzzyRendererSorter _bodyClothesF;
	[SerializeField] private FuzzyRendererSorter _holderObjectFuzzyRenderer;

	// Sounds
	[Header("Animations Sounds")]
	[SerializeField] private AudioClip[] _animationsSounds;
	[SerializeField] private AudioClip[] _getObjectSounds;
	private bool _isPlayingLoopSound;

	// Movement
	private bool _isFuzzyJumping;
	private bool _isDancingMusicPlaying;
	private bool _isFuzzyHoldingAnObject;
	private FuzzyDirection _lastUsedFuzzyDirection;
	// Mirror
	private bool _isFyzzyMirrored;
	private bool _hasDayClothesOn;

	private Vector3 _normalVector;
	private Vector3 _mirrorVector;

	// renderers getters
	private FuzzyRendererSorter[] _allFuzzyRendererSorters;
	private int _numberOfFuzzyRendererSorters;
	private int _currentAddedSortingIndex;
	private AudioSource _thisAudioSource;

	// Object that the fuzzy is holding
	private MovableObject _objectFuzzyIsHolding;
	private Cup _cupFuzzyIsDrinkingFrom;

	/// <summary>
	/// Returns true when the fuzzy is facing right, otherwise false
	/// </summary>
	public bool IsFuzzyMirrored
	{
		get { return _isFyzzyMirrored; }
	}

	/// <summary>
	/// Returns the last used fuzzyDirection
	/// </summary>
	public FuzzyDirection LastUsedFuzzyDirection
	{
		get { return _lastUsedFuzzyDirection; }
	}

	/// <summary>
	/// return true if the fuzzy is jumping, otherwise false
	/// </summary>
	public bool IsJumping
	{
		get { return _isFuzzyJumping; }
	}

	/// <summary>
	/// Awake is called right before Start()
	/// </summary>
	private void Awake()
	{
		// Gets the players animator
		_thisAnimator = GetComponentInChildren<Animator>();

		// Gets all Renderers in the model of the player, and then loops ovre them so the sort order can be edited
		_allFuzzyRendererSorters = GetComponentsInChildren<FuzzyRendererSorter>();
		_thisAudioSource = GetComponent<AudioSource>();
		_numberOfFuzzyRendererSorters = _allFuzzyRendererSorters.Length;
		_hasDayClothesOn = true; // Start the Fuzzy with day clothes
		_normalVector = transform.localScale;
		// Flipping only the x scale mirrors the whole model horizontally. This is the scale used
		// for the right-facing poses.
		_mirrorVector = new Vector3(-_normalVector.x, _normalVector.y, _normalVector.z);
		_isPlayingLoopSound = false;
		_lastUsedFuzzyDirection = FuzzyDirection.Front;
	}

	/// <summary>
	/// Start is called right before the First frame update
	/// </summary>
	private void Start()
	{
		// Both handlers listen to the same turntable event. One drives the Dance animator bool,
		// and the other records the music state that jumping, sitting and resetting read later.
		VinylTurntable.playingMusicEvent += ShouldTheFuzzyDance;
		VinylTurntable.playingMusicEvent += CheckIfDanceMusicIsPlaying;

		// The animator is frozen or resumed together with the tint whenever the game toggles fuzzy
		// animations.
		GameController.Instance.enableFuzzyAnimationsEvent += EnableFuzzyAnimation;
	}

	/// <summary>
	/// Makes the fuzzy sit
	/// Sets the boolean SIT to true for the animator
	/// default faces forward, so when the fuzzy sits to the right he needs to be mirrored, and he need to be mirorred when sitting to the left.
	/// </summary>
	public void ShowFuzzySitting(FuzzyDirection fd)
	{
		// Only the Dance animation stops here. _isDancingMusicPlaying stays true, so
		// ShowFuzzyAsNormal starts the dance again if the music is still on.
		if(_isDancingMusicPlaying)
		{
			// Stops the fuzzy from dancing, as the music has turned off, because vinyl record has been taken.
			ShouldTheFuzzyDance(false);
		}

		_thisAnimator.SetBool("Sitting", true);
		_lastUsedFuzzyDirection = fd;

		// Left uses the unmirrored side pose and Right uses the mirrored one. Any other direction
		// leaves the scale and ToTheSide as they were.
		switch(fd)
		{
			case FuzzyDirection.Left:
				transform.localScale = _normalVector;
				_thisAnimator.SetBool("ToTheSide", true);
				_isFyzzyMirrored = false;
				break;
			case FuzzyDirection.Front:
				transform.localScale = _normalVector;
				_thisAnimator.SetBool("ToTheSide", false);
				_isFyzzyMirrored = false;
				break;
			case FuzzyDirection.Right:
				transform.localScale = _mirrorVector;
				_thisAnimator.SetBool("ToTheSide", true);
				_isFyzzyMirrored = true;
				break;
		}
	}

	/// <summary>
	/// Handles the fuzzy laying in the bed, just like the sitting method.
	/// </summary>
	public void ShowFuzzyLaying(FuzzyDirection fd)
	{
	   _thisAnimator.SetBool("Laying", true);
		// Laying mirrors for Left, the opposite of sitting. It updates neither _isFyzzyMirrored
		// nor _lastUsedFuzzyDirection, and Front leaves the scale unchanged.
		switch(fd)
		{
			case FuzzyDirection.Left:
				transform.localScale = _mirrorVector;
				break;
			case FuzzyDirection.Right:
				transform.localScale = _normalVector;
				break;
		}
	}

	/// <summary>
	/// Shows the fuzzy in the bath
	/// </summary>
	public void ShowFuzzyInBath()
	{
		_thisAnimator.SetBool("InBath", true);
	}

	public void ShowFuzzyWashingHands()
	{
		_thisAnimator.SetBool("WashingHands", true);
	}
	public void ShowFuzzyJumping()
	{
		// A jump is ignored while dance music plays or while a jump is already running.
		// _isFuzzyJumping is cleared only by ShowFuzzyAsNormal.
		if(!_isDancingMusicPlaying && !_isFuzzyJumping)
		{
			// Can only jump if vinyl record is not playing.
			_isFuzzyJumping = true;
			_thisAnimator.SetBool("Jumping", true);
			_thisAnimator.SetTrigger("Jump");
		}
	}

	/// <summary>
	/// method to make the fuzzy turn to the original state as he had when you started the game, when you adjusted the fuzzy
	/// </summary>
	public void ShowFuzzyAsNormal()
	{
		transform.localScale = _normalVector;
		_isFyzzyMirrored = false;
		_thisAnimator.SetBool("Sitting", false);
		_thisAnimator.SetBool("Laying", false);
		_thisAnimator.SetBool("InBath", false);
		_thisAnimator.SetBool("WashingHands", false);
		_thisAnimator.SetBool("Jumping", false);
		// Holding is restored from the stored flag instead of being cleared, so a held object
		// keeps its pose across a reset.
		_thisAnimator.SetBool("Holding", _isFuzzyHoldingAnObject);
		_lastUsedFuzzyDirection = FuzzyDirection.Front;

		_isFuzzyJumping = false;

		// This resumes dancing if the music is still playing. A sit or jump that interrupted the
		// dance does not end it for good.
		ShouldTheFuzzyDance(_isDancingMusicPlaying);
		StopSound();
	}

	/// <summary>
	/// Called from the editor, when an object is taken out of fuzzy's Hands
	/// </summary>
	public void TakeObjectFromFuzzy()
	{
		SetFuzzyToHoldAnObject(false);
		StopSound();
	}

	private void SetFuzzyToHoldAnObject(bool isHoldingObject)
	{
		_thisAnimator.SetBool("Holding", isHoldingObject);
		_isFuzzyHoldingAnObject = isHoldingObject;

		if(!isHoldingObject)
		{
			// Fuzzy has dropped the object that is playing the sound
			StopSound();
		}
	}

	/// <summary>
	/// Makes the fuzzy go to sleep
	/// </summary>
	public void MakeFuzzySleeping(bool shouldSleep)
	{
		_thisAnimator.SetBool("Sleeping", shouldSleep);
	}

	/// <summary>
	/// Handles what happens when the fuzzy have been given an object.
	/// </summary>
	public void GiveObjectToFuzzy(FuzzyOnDropAction fuzzyAction, MovableObject mo)
	{
		SetFuzzyToHoldAnObject(true);
		// The trigger name is the enum member's name, so every FuzzyOnDropAction value except
		// NoAction needs a matching animator trigger.
		if(fuzzyAction != FuzzyOnDropAction.NoAction)
		{
			_thisAnimator.SetTrigger(fuzzyAction.ToString());
		}

		_objectFuzzyIsHolding = mo;
		// Parenting to the holder with a zero local position puts the object at the holder's
		// origin, so it follows the hand.
		_objectFuzzyIsHolding.transform.parent = _holderObjectFuzzyRenderer.transform;
		_objectFuzzyIsHolding.transform.localPosition = Vector3.zero;
		// The held object copies the holder renderer's layer and order. It has to be re-run
		// whenever the holder's sorting changes.
		UpdateSortingForObjectFuzzyIsHolding();

		// Random.Range with ints excludes the upper bound, so this gives 0, 1 or 2.
		// _getObjectSounds needs at least 3 clips.
		int randomIndex = Random.Range(0, 3);
		_thisAudioSource.PlayOneShot(_getObjectSounds[randomIndex]);
	}

	private void UpdateSortingForObjectFuzzyIsHolding()
	{
		SortingLayers sortingLayerForRenderer = _holderObjectFuzzyRenderer.GetSortingLayer();
		int sortingOrderForRenderer = _holderObjectFuzzyRenderer.GetSortingOrder();
		_objectFuzzyIsHolding.SetSortingForRenderersWithIndex(sortingLayerForRenderer,
															  sortingOrderForRenderer);
	}

	// Activates the dance, need for checking to activate
	private void ShouldTheFuzzyDance(bool shouldDance)
	{
		_thisAnimator.SetBool("Dance", shouldDance);
	}

	private void CheckIfDanceMusicIsPlaying(bool isMusicPlaying)
	{
		_isDancingMusicPlaying = isMusicPlaying;
	}

	public void StopFuzzyDance()
	{
		_isDancingMusicPlaying = false;
		ShouldTheFuzzyDance(false);
	}

	/// <summary>
	/// Set the color of the fuzzy
	/// </summary>
	public void SetColorForFuzzy(Color colorForFuzzy)
	{
		for(int i = 0; i < _numberOfFuzzyRendererSorters; i++)
		{
			// Disabled sorters are skipped and keep their previous colour.
			if(_allFuzzyRendererSorters[i].enabled)
			{
				_allFuzzyRendererSorters[i].SetColor(colorForFuzzy);
			}
		}
	}

	public void SetSortingLayerForFuzzy(SortingLayers sl, bool shouldUpdate)
	{
		// Each placement takes the next index after the one GameController last recorded. Each
		// sorter then reports its own result back. For example, a stored 10 becomes 11, and a
		// sorter with a start value of 3 gets order 14.
		_currentAddedSortingIndex = GameController.Instance.GetPlacedFuzzySortingIndex();
		_currentAddedSortingIndex++;
		for(int i = 0; i < _numberOfFuzzyRendererSorters; i++)
		{
			_allFuzzyRendererSorters[i].SetSortingLayer(sl);
			_fuzzyObject.SetSortingLayer(sl);
			if(shouldUpdate)
			{
				// Updates the sorting index for the FuzzyRenderers
				// updates so it will ensure that the fuzzy renderers will be render in the correct way
				_allFuzzyRendererSorters[i].UpdateSortingOrder(_currentAddedSortingIndex);
				_fuzzyObject.UpdateSortingOrder(_currentAddedSortingIndex);
			}
		}
	}

	public void UseDayClothesForFuzzy(bool useDayClothes)
	{
		_hasDayClothesOn = useDayClothes;
		// The clothes flag is read only when the animation calls the SetSpriteFor methods. The
		// sprites therefore change once the animation runs those calls again.
		_thisAnimator.SetTrigger("Idle");
	}

	public void UpdateFuzzyHoldingAnimation()
	{
		_thisAnimator.SetTrigger("UpdateHolding");
		UpdateSortingForObjectFuzzyIsHolding();
	}

	/// <summary>
	/// Enables or disables the Fuzzy
	/// Used when you can select and deselect the fuzzy
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void EnableFuzzy(bool enable)
	{
		_fuzzyTorso.SetActive(enable);
		_fuzzyLeftLeg.SetActive(enable);
		_fuzzyRightLeg.SetActive(enable);

		// Sound is paused, not stopped, while the fuzzy is hidden, so it continues from the same
		// point when shown again.
		PauseSound(!enable);
	}

	// sets the animator to be able to use the animator controller
	// setting the animation for the fuzzy on/off
	private void EnableFuzzyAnimation(bool enable)
	{
		// A speed of 0 holds the animator in its current pose instead of resetting it.
		_thisAnimator.speed = enable ? 1 : 0;

		if(enable)
		{
			SetColorForFuzzy(FuzzyColorValues.normal);
		}
		else
		{
			SetColorForFuzzy(FuzzyColorValues.disabledColor);
		}
	}

	// Methods to set a part of the body of the fuzzy on front
	// because the fuzzy uses skeleton, the renderer sorting doesnt work, because it sees the skeleton as one sprite.
	// to fix that - we will have somewhat to reposition the layer of the body part, so its on way in front of the renderers.
	public void SetBodyPartToFront(FuzzyBodyPart fbp)
	{
		SetLayerForBodyPart(fbp, true);
	}

	public void SetBodyPartToBack(FuzzyBodyPart fbp)
	{
		SetLayerForBodyPart(fbp, false);
	}

	/// <summary>
	/// Sets the sorting layer for the body part in the Fuzzy model.
	/// </summary>
	private void SetLayerForBodyPart(FuzzyBodyPart fuzzyBodyPart, bool toFront)
	{
		// Body has no case, so asking to move it does nothing.
		switch(fuzzyBodyPart)
		{
			case FuzzyBodyPart.LeftArm:
				_leftArmF.MoveRendererToFront(toFront);
				_leftArmClothesF.MoveRendererToFront(toFront);
				break;
			case FuzzyBodyPart.RightArm:
				_rightArmF.MoveRendererToFront(toFront);
				_rightArmClothesF.MoveRendererToFront(toFront);
				break;
			case FuzzyBodyPart.LeftLeg:
				_leftFootF.MoveRendererToFront(toFront);
				_leftFootClothesF.MoveRendererToFront(toFront);
				break;
			case FuzzyBodyPart.RightLeg:
				_rightFootF.MoveRendererToFront(toFront);
				_rightFootClothesF.MoveRendererToFront(toFront);
				break;
		}
	}

	/// <summary>
	/// Used in the fuzzy animation.
	/// Set the cloth for the fuzzy's body
	/// </summary>
	public void SetSpriteForBody(int spriteIndex)
	{
		SetSpriteForSideBodyPart(FuzzyBodyPart.Body, spriteIndex);
	}

	/// <summary>
	/// Used in the fuzzy animation.
	/// set the cloth for the fuzzy's left arm
	/// </summary>
	public void SetSpriteForLeftArm(int spriteIndex)
	{
		SetSpriteForSideBodyPart(FuzzyBodyPart.LeftArm, spriteIndex);
	}

	/// <summary>
	/// Used in the fuzzy animation.
	/// Set the cloth for the fuzzy's right arm
	/// </summary>
	public void SetSpriteForRightArm(int spriteIndex)
	{
		SetSpriteForSideBodyPart(FuzzyBodyPart.RightArm, spriteIndex);
	}

	/// <summary>
	/// Used in the fuzzy animation.
	/// Set the cloth for the fuzzy's left leg
	/// </summary>
	public void SetSpriteForLeftLeg(int spriteIndex)
	{
		SetSpriteForSideBodyPart(FuzzyBodyPart.LeftLeg, spriteIndex);
	}

	/// <summary>
	/// Used in the fuzzy animation.
	/// set the cloth for the fuzzy's right leg
	/// </summary>
	public void SetSpriteForRightLeg(int spriteIndex)
	{
		SetSpriteForSideBodyPart(FuzzyBodyPart.RightLeg, spriteIndex);
	}
	/// <summary>
	/// Sets the sprite for the side body part.
	/// Sets the sprite based on what 'skin' the fuzzy is using
	/// either night clothes or the normal ones.
	/// </summary>
	private void SetSpriteForSideBodyPart(FuzzyBodyPart fuzzyBodyPart, int spriteIndex)
	{
		// Either array can be chosen depending on the clothes flag, so spriteIndex must be valid
		// in both _dayClothes and _nightClothes.
		switch(fuzzyBodyPart)
		{
			case FuzzyBodyPart.LeftArm:
				_leftArmClothesF.SetClothesSprite(_hasDayClothesOn ? 
												  _dayClothes[spriteIndex] : _nightClothes[spriteIndex]);
				break;
			case FuzzyBodyPart.RightArm:
				_rightArmClothesF.SetClothesSprite(_hasDayClothesOn ? 
												   _dayClothes[spriteIndex] : _nightClothes[spriteIndex]);
				break;
			case FuzzyBodyPart.LeftLeg:
				_leftFootClothesF.SetClothesSprite(_hasDayClothesOn ? 
												   _dayClothes[spriteIndex] : _nightClothes[spriteIndex]);
			break;
			case FuzzyBodyPart.RightLeg:
				_rightFootClothesF.SetClothesSprite(_hasDayClothesOn ? 
													_dayClothes[spriteIndex] : _nightClothes[spriteIndex]);
				break;
			case FuzzyBodyPart.Body:
				_bodyClothesF.SetClothesSprite(_hasDayClothesOn ? 
											   _dayClothes[spriteIndex] : _nightClothes[spriteIndex]);
				break;
		}
	}

	/// <summary>
	/// Called from the editor.
	/// Plays a random toilet sound
	/// </summary>
	public void PlayRandomToiletSoundOnce()
	{
		// This gives 0 or 1, which picks entry 11 or 12. _animationsSounds must hold at least 13
		// clips.
		int randomIndex = Random.Range(0,2);
		int index = randomIndex == 0 ? 11 : 12;
		_thisAudioSource.PlayOneShot(_animationsSounds[index]);
	}

	public void SetSoundForObject(int index)
	{
		PlaySoundForObject(index);
	}

	/// <summary>
	/// Plays a sound for an object, that is looping then the fuzzy holds the object 
	/// or if he uses it.
	/// </summary>
	private void PlaySoundForObject(int index)
	{
		// stop the fuzzy from being able to play the sound over and animation over
		if(!_isPlayingLoopSound)
		{
			_thisAudioSource.clip = _animationsSounds[index];
			_thisAudioSource.loop = true;
			_thisAudioSource.Play();
			_isPlayingLoopSound = true;
		}
	}

	/// <summary>
	/// Pauses the sound source depending on the state of the bool.
	/// </summary>
	public void PauseSound(bool pause)
	{
		if(pause)
		{
			_thisAudioSource.Pause();
		}
		else
		{
			_thisAudioSource.UnPause();
		}
	}

	/// <summary>
	/// Stops the sound source from playing. resets it to normals.
	/// </summary>
	public void StopSound()
	{
		_thisAudioSource.loop = false;
		_thisAudioSource.Stop();
		_isPlayingLoopSound = false;
	}
	public void FuzzyDrinksFromCup(Cup cup)
	{
		_cupFuzzyIsDrinkingFrom = cup;
	}
	/// <summary>
	/// Called from the editor. Fuzzy done drinking
	/// </summary>
	public void FuzzyDoneDrinking()
	{
		// FuzzyDrinksFromCup must have been called first, otherwise the cup reference is null.
		_cupFuzzyIsDrinkingFrom.SetCupToNormal(true);
	}
}
