/*
 * Tags a draggable object with the hover effect it sends.
 */
using UnityEngine;

public class SentHoverEffect : MonoBehaviour {

    [SerializeField] private HoverEffectTag _thisHoverEffectTag;
    public HoverEffectTag SentHoverEffectTag { get { return _thisHoverEffectTag; } }

}
