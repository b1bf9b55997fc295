/*
 * Mirrors the drop receiver for hovering. When a dragged object whose SentHoverEffect tag is
 * listed here enters or leaves, it raises fuzzyHoverEvent for a fuzzy or hoverObjectEvent
 * otherwise, with isOver true on enter and false on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ReceiveHoverEffect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	[SerializeField] private HoverEffectTag[] _objectReceivingHoverEffect;

	// Number of hover-effects
	private int _numberOfHoverEffects;

	public delegate void HoverObject (GameObject go, bool isOver);

	public event HoverObject hoverObjectEvent;

	public delegate void HoverFuzzy (Fuzzy fuzzy, bool isOver);

	public event HoverFuzzy fuzzyHoverEvent;

	void Awake () {
		// The count is cached in Awake, so the array must be assigned by then.
		_numberOfHoverEffects = _objectReceivingHoverEffect.Length;
	}

	public void OnPointerEnter (PointerEventData eventData) {
		// Hovering with nothing being dragged is ignored.
		if(eventData.pointerDrag != null) {
			SentHoverEffect she = eventData.pointerDrag.GetComponent<SentHoverEffect> ();
			if (she != null && _objectReceivingHoverEffect != null) {
				// Enter raises one event per matching list entry, so a duplicate tag repeats it.
				for (int i = 0; i < _numberOfHoverEffects; i++) {
					if (she.SentHoverEffectTag == _objectReceivingHoverEffect [i]) {
						if (she.SentHoverEffectTag == HoverEffectTag.Fuzzy) {
							Fuzzy fuzzy = she.GetComponent<Fuzzy> ();
							TriggerFuzzyHoverEvent (fuzzy, true);
						} else {
							TriggerObjectHoverEvent (she, true);
						}
					}
				}
			}
		}
	}

	public void OnPointerExit (PointerEventData eventData) {
		if (eventData.pointerDrag != null) {
			SentHoverEffect she = eventData.pointerDrag.GetComponent<SentHoverEffect>();
			// Exit uses IndexOf, so it raises at most one event even when a tag is listed twice.
			if (she != null && System.Array.IndexOf(_objectReceivingHoverEffect, she.SentHoverEffectTag) >= 0) {
				if(she.SentHoverEffectTag == HoverEffectTag.Fuzzy) {
					Fuzzy fuzzy = she.GetComponent<Fuzzy>();
					TriggerFuzzyHoverEvent(fuzzy, false);
				} else {
					TriggerObjectHoverEvent (she, false);
				}
			}
		}
	}

	private void TriggerObjectHoverEvent (SentHoverEffect she, bool isOver) {
		if (hoverObjectEvent != null) {
			hoverObjectEvent (she.gameObject, isOver);
		}
	}

	private void TriggerFuzzyHoverEvent (Fuzzy fuzzy, bool isOver) {
		if (fuzzyHoverEvent != null) {
			fuzzyHoverEvent (fuzzy, isOver);
		}
	}
}
