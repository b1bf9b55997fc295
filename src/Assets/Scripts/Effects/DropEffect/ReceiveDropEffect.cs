/*
 * Receives drops and forwards them by tag. When the dragged object's SentDropEffect tag is in this
 * receiver's list, a fuzzy raises fuzzyDropEvent and any other object raises dropObjectEvent with
 * the dragged game object.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ReceiveDropEffect : MonoBehaviour, IDropHandler {

    [SerializeField]
    private DropEffectTag[] _receivedDropEffects;

    // Number of drop-effects
    private int _numberOfDropEffects;

    public delegate void DropObject(GameObject go);
    public event DropObject dropObjectEvent;

    public delegate void DropFuzzy(Fuzzy fuzzy);
    public event DropFuzzy fuzzyDropEvent;

    void Awake() {
        // The length is cached in Awake, so the array must be assigned by then, and later changes
        // to it are not seen.
        _numberOfDropEffects = _receivedDropEffects.Length;
    }

    public void OnDrop(PointerEventData eventData) {
        SentDropEffect sde = eventData.pointerDrag.GetComponent<SentDropEffect>();
		if (sde != null && _receivedDropEffects != null) {
			// A tag listed more than once raises the event once per match.
			for (int i = 0; i < _numberOfDropEffects; i++) {
				if (sde.SentDropEffectTag == _receivedDropEffects [i]) {
					if (sde.SentDropEffectTag == DropEffectTag.Fuzzy) {
						Fuzzy fuzzy = sde.GetComponent<Fuzzy>();
						TriggerFuzzyDropEvent(fuzzy);
					} else {
						TriggerObjectDropEvent(sde);
					}
				}
			}
		}
    }

    private void TriggerObjectDropEvent(SentDropEffect sde) {
        if(dropObjectEvent != null) {
            dropObjectEvent(sde.gameObject);
        }
    }

    private void TriggerFuzzyDropEvent(Fuzzy fuzzy) {
        if (fuzzyDropEvent != null) {
            fuzzyDropEvent(fuzzy);
        }
    }
}
