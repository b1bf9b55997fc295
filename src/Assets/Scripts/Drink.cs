/*
 * Keeps nine on/off flags for a drink in drinkPartsEnabled, indexed by DrinkPart cast to int.
 * Flags 0 to 5 each show or hide a garnish in both the small glass (SpriteRenderer) and the big
 * glass (GameObject). Flags 6 to 8 are mixed into one colour applied to both glasses. Start
 * registers the drink with its MovableObject and applies the serialized flags. ChangeSpriteUpdate
 * pushes the flags to DrinkGUIController, whose button clicks come back through EnableDrinkPart.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Drink : MonoBehaviour, IChangeSprite
{
    #region Variables
    [Header("Small Parts")]
    [SerializeField]
    SpriteRenderer _iceCubesInSmallDrink;
    [SerializeField]
    SpriteRenderer _strawberrysInSmallDrink;
    [SerializeField]
    SpriteRenderer _limesInSmallDrink;
    [SerializeField]
    SpriteRenderer _greenToppingInSmallDrink;
    [SerializeField]
    SpriteRenderer _raspberryInSmallDrink;
    [SerializeField]
    SpriteRenderer _purpleParasolInSmallDrink;

    [Header("Big Parts")]
    [SerializeField]
    GameObject _iceCubesInBigDrink;
    [SerializeField]
    GameObject _strawberrysInBigDrink;
    [SerializeField]
    GameObject _limesInBigDrink;
    [SerializeField]
    GameObject _greenToppingInBigDrink;
    [SerializeField]
    GameObject _raspberryInBigDrink;
    [SerializeField]
    GameObject _purpleParasolInBigDrink;

    [Header("Color Parts")]
    [SerializeField]
    SpriteRenderer _colorInSmallDrink;
    [SerializeField]
    SpriteRenderer _colorInBigDrink;

    Dictionary<DrinkPart, SpriteRenderer> _allSmallDrinkParts;
    Dictionary<DrinkPart, GameObject> _allBigDrinkParts;
    ObjectWithActivity _thisObjectWithActivity;
    public bool[] drinkPartsEnabled;
    public Text testText;
    #endregion

    void Awake()
    {
        // The dictionaries are built in Awake because SetupDrink in Start, and any outside call to
        // EnableDrinkPart, index into them.
        AddAllEnableDrinkParts();
        _thisObjectWithActivity = GetComponent<ObjectWithActivity>();
    }

    void Start()
    {
        GetComponent<MovableObject>().SetChangeSprite(this);
        SetupDrink();
    }

    void AddAllEnableDrinkParts()
    {
        // for small drinking glass
        _allSmallDrinkParts = new Dictionary<DrinkPart, SpriteRenderer>();
        _allSmallDrinkParts.Add(DrinkPart.GreenTopping, _greenToppingInSmallDrink);
        _allSmallDrinkParts.Add(DrinkPart.IceCube, _iceCubesInSmallDrink);
        _allSmallDrinkParts.Add(DrinkPart.Lime, _limesInSmallDrink);
        _allSmallDrinkParts.Add(DrinkPart.PurpleParasol, _purpleParasolInSmallDrink);
        _allSmallDrinkParts.Add(DrinkPart.Raspberry, _raspberryInSmallDrink);
        _allSmallDrinkParts.Add(DrinkPart.Strawberry, _strawberrysInSmallDrink);
        //for big drinking glass
        _allBigDrinkParts = new Dictionary<DrinkPart, GameObject>();
        _allBigDrinkParts.Add(DrinkPart.GreenTopping, _greenToppingInBigDrink);
        _allBigDrinkParts.Add(DrinkPart.IceCube, _iceCubesInBigDrink);
        _allBigDrinkParts.Add(DrinkPart.Lime, _limesInBigDrink);
        _allBigDrinkParts.Add(DrinkPart.PurpleParasol, _purpleParasolInBigDrink);
        _allBigDrinkParts.Add(DrinkPart.Raspberry, _raspberryInBigDrink);
        _allBigDrinkParts.Add(DrinkPart.Strawberry, _strawberrysInBigDrink);
    }

    /// <summary>
    /// set active for cub, slice....
    /// </summary>
    void SetupDrink()
    {
        // This applies the serialized flags for indices 0 through 8, so drinkPartsEnabled needs at
        // least nine entries.
        int typesOfParts = 9;
        for (int i = 0; i < typesOfParts; i++)
        {
            DrinkPart dp = (DrinkPart)i;
            EnableDrinkPart(dp, drinkPartsEnabled[i]);
        }
    }

    public void EnableDrinkPart(DrinkPart dp, bool enable)
    {
        int x = (int)dp;

        // The flag is stored before the colour is worked out, because GetColorForDrink reads the
        // array rather than the argument.
        drinkPartsEnabled[x] = enable;
        // Values below 6 are looked up in both dictionaries, so they must be among the six keys
        // added in AddAllEnableDrinkParts. Any other value only recomputes the shared colour from
        // flags 6 to 8.
        if (x < 6)
        {

            _allSmallDrinkParts[dp].enabled = enable;
            _allBigDrinkParts[dp].SetActive(enable);
        }
        else
        {
            _colorInSmallDrink.color = GetColorForDrink();
            _colorInBigDrink.color = GetColorForDrink();
        }
    }

    Color GetColorForDrink()
    {
        // Flags 6, 7 and 8 are encoded as the decimal digits 100, 10 and 1, so each of the eight
        // on/off combinations reaches its own case. For example, flags 6 and 8 on give 101, which
        // is green, and none on gives 0, which falls to the normal colour.
        int colordp = 0;
        colordp += drinkPartsEnabled[6] ? 100 : 0;
        colordp += drinkPartsEnabled[7] ? 10 : 0;
        colordp += drinkPartsEnabled[8] ? 1 : 0;
        switch (colordp)
        {
            case 100:
                return FuzzyColorValues.drinkBlue;

            case 10:
                return FuzzyColorValues.drinkRed;

            case 1:
                return FuzzyColorValues.drinkYellow;

            case 110:
                return FuzzyColorValues.drinkPurple;

            case 101:
                return FuzzyColorValues.drinkGreen;

            case 11:
                return FuzzyColorValues.drinkOrange;

            case 111:
                return FuzzyColorValues.drinkBrown;

            default:
                return FuzzyColorValues.normal;
        }
    }

    #region Implements IChangeSprite

    public void ChangeSpriteUpdate(Fuzzy fuzzy, bool wasDropped)
    {
        if (wasDropped)
        {
            // The activity button is activated only when the update comes from a drop.
            _thisObjectWithActivity.ActiateActivityButtonFromFuzzy(fuzzy);
        }


        // This runs on every update, dropped or not, so the GUI shows this drink's flags and later
        // button clicks act on this drink.
        DrinkGUIController.Instance.UpdateAllDrinkPartButtons(this);
    }

    public void ChangeSpriteOnRemove()
    {
    }

    #endregion

}
