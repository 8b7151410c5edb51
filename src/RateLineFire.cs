/*
 * Shows a rating prompt over the current screen. ShowRate saves GameData.gameState and switches to
 * GAMERATE; Close restores the saved state, so ShowRate must run first. Rate calls
 * U3dCallAndroid.rateGame.
 */
using UnityEngine;

public class RateLineFire : MonoBehaviour {

    public GameObject rateObj;

    private GameState preState;

    public static RateLineFire rateLineFire;
	// Use this for initialization
	void Start () {
        rateLineFire = this;
        rateObj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowRate()
    {
        preState = GameData.gameState;
        GameData.gameState = GameState.GAMERATE;
        rateObj.SetActive(true);
    }

    public void RateBtnResponse(string btnname)
    {
        if ("Close".Equals(btnname))
        {
            GameData.gameState = preState;
            rateObj.SetActive(false);
        }
        else if ("Rate".Equals(btnname))
        {
            U3dCallAndroid.rateGame();
        }
    }
}
