/*
 * Turns a button into a reset control: each click fires the animator's "Reset" trigger and then
 * raises resetEvent for any subscribers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetUIButton : MonoBehaviour {

    private Button _thisButton;

    public delegate void Reset();


    /// <summary>
    /// Nothing is raised when there are no subscribers; the null check below skips the call.
    /// </summary>
    public event Reset resetEvent;

    private Animator _thisAnimator;

    #region Unity methods

    private void Awake()
    {
        _thisButton = GetComponent<Button>();
        _thisAnimator = GetComponent<Animator>();
    }

    private void Start()
    {
        _thisAnimator.enabled = true;
        _thisButton.onClick.AddListener(ClickedOnButton);
    }

    #endregion

    private void ClickedOnButton()
    {
        _thisAnimator.SetTrigger("Reset");

        // If there is a subscriber, execute method
        if(resetEvent != null) resetEvent();

    }
}
