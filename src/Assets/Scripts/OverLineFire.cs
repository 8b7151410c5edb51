/*
 * Ends the game through the static instance: showGameOver sets Player.bGameOver, fills the labels
 * from GameData, plays the win or fail sound and saves bullets.
 */
using UnityEngine;

public class OverLineFire : MonoBehaviour
{
	public static OverLineFire overLineFireScript;

	public GameObject overObj;
	public UILabel resultLabel;
	public UILabel coinsLabel;
	public UILabel killsLabel;

	void Awake ()
	{
		overLineFireScript = this;
	}

	public void showGameOver (bool bWin)
	{
		// A second call while the panel shows does nothing.
		if (overObj.active)
		{
			return;
		}
		Player.bGameOver = true;
		overObj.SetActiveRecursively(true);
		resultLabel.text = bWin ? "Mission Complete" : "Mission Failed";
		coinsLabel.text = "" + GameData.rewardCoins;
		killsLabel.text = "" + GameData.kills;
		if (bWin)
		{
			GameSoundController2.gameSoundController2Script.PlayWin();
		}
		else
		{
			GameSoundController2.gameSoundController2Script.PlayFail();
		}
		GameData.saveGunBullets();
	}
}
