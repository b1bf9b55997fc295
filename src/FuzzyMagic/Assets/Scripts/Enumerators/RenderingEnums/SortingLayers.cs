/// <summary>
/// Sorting layers
/// 
/// For sorting Layers exclusively used by Renderers
/// 
/// Used by: Background -> Top, Middle, Bottom, Floor
/// 		 StaticWallObjects -> Background wall objects e.g. PosterHolder
/// 		 PlacedWallObjects -> Placeable wall objects e.g. Posters
/// 		 StaticBackgroundObject -> Static playable objects which are NOT Fuzzies e.g. Kitchen Table
/// 		 PlacedBackgroundObject -> Placeable playable objects e.g. Yarn
/// 		 StaticForegroundObjects -> Same as StaticBackgroundObject but in front of the placed objects e.g. Table Lamp
/// 		 PlacedForegroundObject -> Same as PlacedBackgroundObject but in front of the placed objects e.g. Wall Deco Remote
/// 		 GUIObject -> GUI Elements e.g. Moon Sliders
/// 		 MovedFuzzy -> When dragging Fuzzies they should always be in front of all the other Fuzzies
/// 		 MovedObject -> When dragging objects they always should be in front of the held Fuzzy and other objects
/// </summary>

public enum SortingLayers{
	/// <summary>
	/// Values run 0 to 13 in this order. PlacedBackgroundFuzzy, PlacedForegroundFuzzy,
	/// ActivityObject and TopLevelFuzzy are not in the list above.
	/// </summary>
	Background,
	StaticWallObjects,
	PlacedWallObjects,
	StaticBackgroundObject,
	PlacedBackgroundObject,
	PlacedBackgroundFuzzy,
	StaticForegroundObjects,
	PlacedForegroundObject,
	PlacedForegroundFuzzy,
	GUIObject,
	MovedFuzzy,
	MovedObject,
	ActivityObject,
	TopLevelFuzzy
}
