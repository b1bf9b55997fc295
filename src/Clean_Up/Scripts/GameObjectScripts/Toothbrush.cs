/*
 * Keeps a colored toothbrush's holder state in step with GameController, which stores one
 * on-holder flag per color. Start reapplies a placement stored there, and ToothbrushHolder calls
 * PlaceToothbrushOnHolder when a brush is dropped on it. Starting a drag takes the brush off the
 * holder and moves it to the moved-object sorting layer, and ending a drag away from the holder
 * records that. Through IChangeSprite, the brush is mirrored to match the way Fuzzy faces.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Toothbrush : MonoBehaviour, IEndDragHandler, IBeginDragHandler, IChangeSprite
{
    private MovableObject _thisMovableObject;
    private bool _wasLastPlacedOnHolder;
    private RendererSorter _thisRendererSorter;
    private FuzzyColor _thisToothbrushColor;

    public FuzzyColor ToothbrushColor
    {
        get
        {
            return _thisToothbrushColor;
        }
    }

    private void Awake()
    {
        _thisMovableObject = GetComponent<MovableObject>();
        _thisRendererSorter = GetComponent<RendererSorter>();
        _thisToothbrushColor = GetComponent<MovableObjectWithColor>().FuzzyColor;
    }

    private void Start()
    {
        _wasLastPlacedOnHolder = GameController.Instance.GetToothbrushOnHolder(_thisToothbrushColor);
        if (_wasLastPlacedOnHolder)
        {
            PlaceToothbrushOnHolder();
        }
        _thisMovableObject.SetChangeSprite(this);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (_wasLastPlacedOnHolder)
        {
            _wasLastPlacedOnHolder = false;
            ResetSortingLayer();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // If the holder's drop runs before this, false is written here and then overwritten with
        // true. If the drop runs after, the flag is already true and nothing is written. Either
        // order leaves the placement stored.
        if (!_wasLastPlacedOnHolder)
        {
            GameController.Instance.SetToothbrushOnHolder(_thisToothbrushColor, false);
        }
    }

    public void ChangeSpriteUpdate(Fuzzy fuzzy, bool wasDropped)
    {
        Vector3 scale = transform.localScale;
        scale.x = fuzzy.LastUsedFuzzyDirection == FuzzyDirection.Back ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        transform.localScale = scale;
    }

    public void ChangeSpriteOnRemove()
    {
        return;
    }

    public void PlaceToothbrushOnHolder()
    {
        _thisMovableObject.shouldIgnoreDeselect = true;
        _wasLastPlacedOnHolder = true;
        _thisRendererSorter.SetStortingLayerForSpriteRendererUsingSpecificIndex(SortingLayers.StaticWallObjects, 0);
        GameController.Instance.SetToothbrushOnHolder(_thisToothbrushColor, true);
    }

    private void ResetSortingLayer()
    {
        _thisRendererSorter.SetStortingLayerForSpriteRendererUsingNewIndex(SortingLayers.MovedObject, false);
    }

}
