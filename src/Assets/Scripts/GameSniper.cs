/*
 * Starts rounds and switches guns. Awake registers the instance, loads GameData and caches the
 * _Player and main camera transforms. startGame resets round counters and the player, sets the
 * kill target and time limit from the level, switches to the chosen gun, shows the HUD, hides game
 * over and spawns the first wave.
 */
using UnityEngine;

public class GameSniper : MonoBehaviour
{
	public static GameSniper gameSniperScript;
	public static Transform player;//左右转动
	public static Transform playerController;//上下转动

	public Transform lineEf;
	public GameObject[] weapons;

	void Awake ()
	{
		gameSniperScript = this;
		GameData.readData();
		player = GameObject.Find("_Player").transform;
		playerController = Camera.mainCamera.transform;
	}

	public void startGame ()
	{
		GangsterCS.gangsterPoints = null;
		GangsterCS.hidePoints = null;
		GameData.kills = 0;
		GameData.rewardCoins = 0;
		GameData.getScore = 0;
		GameData.gCountKilled_DefaultMode = 0;
		// Level 2 needs 4 + 4 = 8 kills within 90 + 60 = 150 seconds.
		GameData.needKillCount = 4 + 2 * LevelLineFire.curSelectLevel;
		GameData.limitTime = 90 + 30 * LevelLineFire.curSelectLevel;
		Player.bGameOver = false;
		Player.lifeValue = 100;
		Player.bSight = false;
		switchWeapon(GameData.curSelectedGun);
		PlayLineFire.playLineFireScript.ShowPlay();
		OverLineFire.overLineFireScript.overObj.SetActive(false);
		GangsterManagerS.gangsterManagerSScript.makeGangstersWaveDefaultMode();
	}

	public void switchWeapon (int gun)
	{
		GameData.curSelectedGun = gun;
		for (int i = 0; i < weapons.Length; i++)
		{
			weapons[i].SetActive(i == gun);
		}
		GameSoundController.gameSoundControllerScript.SwitchShotSound();
	}
}
