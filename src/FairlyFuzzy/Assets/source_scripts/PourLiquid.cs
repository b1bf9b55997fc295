using UnityEngine;

public class PourLiquid : MonoBehaviour
{

    private Cup _thisCup;


	void Awake ()
	{
        // Must sit on a Cup or on one of its children.
        _thisCup = GetComponentInParent<Cup>();
	}



    /// <summary>
    /// Method, search for a "Pitcher" script
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter2D(Collider2D col)
    {
        var getPitcher = col.gameObject.GetComponentInParent<Pitcher>();

        //Null, because it's possible to have another object in collider
        if (getPitcher != null)
        {
            // Touching a pitcher tilts it, fills the cup with its color and starts the pour sound.
            getPitcher.TurnPitcher(this);
            var pitcherColor = getPitcher.ColorOfThisPitchersContent();
            _thisCup.SetColorOfContent(pitcherColor);
            _thisCup.EnableContentInCup(true);
            PlaySound(true);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        var getPitcher = col.gameObject.GetComponentInParent<Pitcher>();

        //Null, because it's possible to have another object in collider
        if (getPitcher != null)
        {
            // Leaving only untilts the pitcher and stops the sound; the cup stays filled.
            getPitcher.ResetPitcher();
            PlaySound(false);
        }
    }

    public void PlaySound(bool play)
    {
        _thisCup.PlayPourLiquidSound(play);
    }
}
