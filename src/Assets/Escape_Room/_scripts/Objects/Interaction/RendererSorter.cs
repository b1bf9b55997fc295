/*
 * Keeps one SpriteRenderer's sorting layer and order, and remembers the last pair so OnEnable can
 * reapply it. The order is either a fresh GameController index plus a per-renderer offset, which
 * is then reported back, or a caller-given base plus that offset.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class RendererSorter : MonoBehaviour
{
  private SpriteRenderer _thisSpriteRenderer;

  [SerializeField]
  private int _startSortingValue;

  [SerializeField]
  private int _addedSortingValue;

  [SerializeField]
  private SortingLayers _startLayer;

  private SortingLayers _lastPlacedLayer;

  private int _lastUsedSortingValue;
  
  private void Awake()
  {
    _thisSpriteRenderer = GetComponent<SpriteRenderer>();
    _thisSpriteRenderer.sortingOrder = _startSortingValue;
    _lastPlacedLayer = _startLayer;
    _lastUsedSortingValue = _startSortingValue;
  }

  private void OnEnable()
  {
    SetStortingLayerAndIndex(_lastPlacedLayer, _lastUsedSortingValue, false);
  }

  public int SortingOrder
  {
    get { return _thisSpriteRenderer.sortingOrder; }
  }

  public SortingLayers SortingLayerForRenderer
  {
    // Enum.Parse throws if the layer name is not a SortingLayers member, so the enum names must
    // match the sorting layer names.
    get { return (SortingLayers)Enum.Parse(typeof(SortingLayers), _thisSpriteRenderer.sortingLayerName); }
  }

  public void SetStortingLayerForSpriteRendererUsingNewIndex(SortingLayers sortingLayer, bool useNewIndex)
  {
    if (useNewIndex)
    {
      // The flag is true only for renderers with no offset and is passed as is to
      // GetObjectSortingIndex.
      bool gotSortingValue = (_addedSortingValue == 0);
      _lastUsedSortingValue = GameController.Instance.GetObjectSortingIndex(gotSortingValue);
      // Example: if the controller returns 10 and the offset is 2, the order becomes 12, and 12 is
      // reported back.
      _lastUsedSortingValue += _addedSortingValue;
    }

    SetStortingLayerAndIndex(sortingLayer, _lastUsedSortingValue, useNewIndex);
  }


  public void SetStortingLayerForSpriteRendererUsingSpecificIndex(SortingLayers sortingLayer, int newIndex)
  {
    _lastUsedSortingValue = _addedSortingValue + newIndex;

    SetStortingLayerAndIndex(sortingLayer, _lastUsedSortingValue, false);
  }

  private void SetStortingLayerAndIndex(SortingLayers sortingLayer, int newIndex, bool shouldUpdate)
  {
    _thisSpriteRenderer.sortingLayerName = sortingLayer.ToString();
    _thisSpriteRenderer.sortingOrder = newIndex;

    _lastPlacedLayer = sortingLayer;
    _lastUsedSortingValue = newIndex;

    if(shouldUpdate)
      GameController.Instance.UpdateObjectSortingIndex(newIndex);
  }

}
