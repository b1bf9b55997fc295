/*
 * Moves a fish back and forth along its local x axis between plus and minus a bound. At each
 * bound, movement pauses while a coroutine steps through turning sprites, mirrors the scale and
 * reverses the speed. Swimming then resumes in the other direction.
 */
using System.Collections;
using UnityEngine;

public class Fish : MonoBehaviour
{

    [SerializeField]
    private float _swimmingSpeed = 0.1f;
    [SerializeField]
    private float _boundsCoordinate;
    /// <summary>
    /// With a bound of 2, the fish turns at x &gt;= 2 while _turningNormal is set and at x &lt;= -2
    /// otherwise.
    /// </summary>
    private float _negativeBoundsCoordinate;
    private bool _canSwim;

    //rotation
    [SerializeField]
    private float _turningAnimationSpeed = 0.1f;
    private Vector3 _normalVector, _mirrorVector;
    private bool _turningNormal;
    private bool _isRotating;

    private SpriteRenderer _thisSpriteRenderer;
    [SerializeField]
    private Sprite _normalFish, _turningHalfFish, _turningFish;

    void Awake()
    {
        _negativeBoundsCoordinate = -_boundsCoordinate;
        _normalVector = Vector3.one;
        _mirrorVector = _normalVector;
        // The mirror scale is (-1, 1, 1), which flips the sprite horizontally.
        _mirrorVector.x *= -1;
        _turningNormal = true;
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
    }

    void OnEnable()
    {
        _canSwim = true;
        _thisSpriteRenderer.sprite = _normalFish;
    }

    void Update()
    {
        if (_canSwim)
        {
            // The sign of the speed sets the direction, and Translate uses the local axes without
            // the scale. That is why the turn must flip the speed as well as mirroring the scale.
            transform.Translate(_swimmingSpeed * Time.deltaTime, 0f, 0f);

            if (_turningNormal)
            {
                if (transform.localPosition.x >= _boundsCoordinate)
                {
                    RotateFish();
                }
            }
            else
            {
                if (transform.localPosition.x <= _negativeBoundsCoordinate)
                {
                    RotateFish();
                }
            }
        }
    }

    private void RotateFish()
    {
        _isRotating = true;
        // Stopping swimming also keeps Update from starting another turn while the fish is still
        // past the bound.
        _canSwim = false;
        StartCoroutine("ShowRotatingFishSprite");
    }

    IEnumerator ShowRotatingFishSprite()
    {

        // The loop body runs only once because it clears _isRotating at its end. A turn lasts four
        // waits, e.g. 0.4 s at a speed of 0.1.
        while (_isRotating)
        {
            _thisSpriteRenderer.sprite = _turningHalfFish;
            yield return new WaitForSeconds(_turningAnimationSpeed);

            _thisSpriteRenderer.sprite = _turningFish;
            yield return new WaitForSeconds(_turningAnimationSpeed);

            _turningNormal = !_turningNormal;
            transform.localScale = _turningNormal ? _normalVector : _mirrorVector;
            _swimmingSpeed *= -1;
            yield return new WaitForSeconds(_turningAnimationSpeed);

            _thisSpriteRenderer.sprite = _turningHalfFish;
            yield return new WaitForSeconds(_turningAnimationSpeed);

            _thisSpriteRenderer.sprite = _normalFish;
            _isRotating = false;
        }

        StopCoroutine("ShowRotatingFishSprite");
        _canSwim = true;
    }
}
