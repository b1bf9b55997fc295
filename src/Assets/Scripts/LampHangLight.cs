/*
 * Toggles a hanging lamp between blinking and off on each click. Turning blinking on picks a
 * random period and starts a coroutine by name, which alternates the on and off sprites while the
 * flag stays set. Turning it off stops the coroutine and shows the off sprite. The game
 * controller's collider event enables or disables the click collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class LampHangLight : MonoBehaviour, IPointerClickHandler
{

    #region variables
    /// <summary>
    /// These are the bounds, in seconds, for the random blink period.
    /// </summary>
    static float minimumBlinkingFrequency = 0.1f;
    static float maximumBlinkingFrequency = 0.9f;

	
    [SerializeField]
    Sprite _lampHangLightOn;
    [SerializeField]
    Sprite _lampHangLightOff;

    bool _isLightBlinking;
    SpriteRenderer _thisSpriteRenderer;

    float currentBlinkingFrequency;
    BoxCollider2D _thisBoxCollider2D;
    #endregion

    void Awake()
    {
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        _isLightBlinking = false;
    }

    void Start()
    {
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_isLightBlinking)
        {
            TurnBlikingLightOn(false);
        }
        else
        {
            TurnBlikingLightOn(true);
        }
    }

    /// <summary>
    /// Turns the blikinglight on/off by turn on/off the coroutine
    /// </summary>
    /// <param name="turnOn">If set to <c>true</c> turn on.</param>
    void TurnBlikingLightOn(bool turnOn)
    {
        _isLightBlinking = turnOn;
        if (turnOn)
        {
            // Random.Range with floats returns a value between 0.1 and 0.9, which is used for both
            // the on and the off wait. A full cycle lasts twice that; for example, 0.4 gives 0.8
            // seconds.
            currentBlinkingFrequency = Random.Range(minimumBlinkingFrequency, maximumBlinkingFrequency);
            // The coroutine is started by its string name so that StopCoroutine with the same name
            // can stop it. Each time the light is turned on, a new period is drawn.
            StartCoroutine("MakeLightBlink");
        }
        else
        {
            // A coroutine stopped mid-wait leaves whichever sprite it last set, so the off sprite
            // is set explicitly here.
            StopCoroutine("MakeLightBlink");
            _thisSpriteRenderer.sprite = _lampHangLightOff;
        }
    }

    /// <summary>
    /// turns the light on/off in a loop during light blinking is true
    /// </summary>
    /// <returns>The light blink.</returns>
    IEnumerator MakeLightBlink()
    {
        while (_isLightBlinking)
        {
            _thisSpriteRenderer.sprite = _lampHangLightOn;
            yield return new WaitForSeconds(currentBlinkingFrequency);

            _thisSpriteRenderer.sprite = _lampHangLightOff;
            yield return new WaitForSeconds(currentBlinkingFrequency);
        }
        // This is reached only if the flag is cleared while the coroutine is still running, so the
        // lamp always ends dark.
        _thisSpriteRenderer.sprite = _lampHangLightOff;

    }

    void EnableCollider(bool enable)
    {
        if (_thisBoxCollider2D != null)
        {
            _thisBoxCollider2D.enabled = enable;
        }
    }

}
