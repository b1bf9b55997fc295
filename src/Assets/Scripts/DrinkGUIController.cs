/*
 * A single scene-wide instance that maps each DrinkPart to a serialized selection button.
 * UpdateAllDrinkPartButtons remembers the drink it is given and shows that drink's flags on the
 * buttons. ClickedOnDrinkPartButton then flips one flag on that remembered drink and on the
 * matching button.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrinkGUIController : MonoBehaviour
{
    public static DrinkGUIController Instance { get; private set; }
    Dictionary<DrinkPart, SelecetDrinkPart> _allDrinkPartButtons;
    Drink _lastSelectedDrink;
    [SerializeField]
    SelecetDrinkPart[] _allSelectedDrinkParts;

    void Awake()
    {
        // A second instance destroys its own GameObject and returns before it can overwrite
        // Instance or build the map.
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;

        InitDrinkParts();
    }

    void InitDrinkParts()
    {
        _allDrinkPartButtons = new Dictionary<DrinkPart, SelecetDrinkPart>();
        // The serialized array must hold nine buttons in this order: index 0 GreenTopping through
        // index 8 Yellow.
        _allDrinkPartButtons.Add(DrinkPart.GreenTopping, _allSelectedDrinkParts[0]);
        _allDrinkPartButtons.Add(DrinkPart.Raspberry, _allSelectedDrinkParts[1]);
        _allDrinkPartButtons.Add(DrinkPart.PurpleParasol, _allSelectedDrinkParts[2]);
        _allDrinkPartButtons.Add(DrinkPart.IceCube, _allSelectedDrinkParts[3]);
        _allDrinkPartButtons.Add(DrinkPart.Strawberry, _allSelectedDrinkParts[4]);
        _allDrinkPartButtons.Add(DrinkPart.Lime, _allSelectedDrinkParts[5]);
        _allDrinkPartButtons.Add(DrinkPart.Blue, _allSelectedDrinkParts[6]);
        _allDrinkPartButtons.Add(DrinkPart.Red, _allSelectedDrinkParts[7]);
        _allDrinkPartButtons.Add(DrinkPart.Yellow, _allSelectedDrinkParts[8]);
    }

    public void UpdateAllDrinkPartButtons(Drink drink)
    {
        _lastSelectedDrink = drink;
        int numberOfParts = drink.drinkPartsEnabled.Length;
        // Each index up to the drink's flag count is cast to DrinkPart, so every such value needs
        // a button in the dictionary.
        for (int i = 0; i < numberOfParts; i++)
        {
            DrinkPart dp = (DrinkPart)i;
            _allDrinkPartButtons[dp].ShowSelectedImage(drink.drinkPartsEnabled[i]);

        }
    }

    public void ClickedOnDrinkPartButton(DrinkPart dp)
    {
        int x = (int)dp;
        // This requires a drink to have been passed to UpdateAllDrinkPartButtons first. The
        // flipped value goes to the drink and the button together, so the two stay in step.
        bool newValue = !_lastSelectedDrink.drinkPartsEnabled[x];
        _lastSelectedDrink.EnableDrinkPart(dp, newValue);
        _allDrinkPartButtons[dp].ShowSelectedImage(newValue);
    }

}
