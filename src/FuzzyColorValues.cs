/*
 * Holds shared static tint colors used to show normal, hidden or disabled UI elements and to color
 * the drinks.
 */
using UnityEngine;

public static class FuzzyColorValues
{

    public static Color normal = Color.white;
    /// <summary>
    /// White with zero alpha, so an element tinted with it keeps its color channels but becomes
    /// fully transparent.
    /// </summary>
    public static Color fuzzyClear = new Color(1f, 1f, 1f, 0f);
    public static Color disabledColor = Color.gray;

    public static Color drinkBlue = Color.blue;
    public static Color drinkRed = Color.red;
    public static Color drinkYellow = Color.yellow;
    public static Color drinkGreen = Color.green;
    /// <summary>
    /// The custom drink tints give their RGBA components as floats in the 0–1 range, with full
    /// alpha.
    /// </summary>
    public static Color drinkOrange = new Color(1f, 0.4745f, 0f, 1f);
    public static Color drinkPurple = new Color(0.7804f, 0f, 1f, 1f);
    public static Color drinkBrown = new Color(0.3843f, 0.2157f, 0.0470f, 1f);
}
