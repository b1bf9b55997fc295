/*
 * Tags a draggable object with the drop effect it sends.
 */
using UnityEngine;

public class SentDropEffect : MonoBehaviour {

    [SerializeField]
    private DropEffectTag _thisDropEffectTag;
    public DropEffectTag SentDropEffectTag { get { return _thisDropEffectTag; } }

}
