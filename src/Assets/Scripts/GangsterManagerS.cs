/*
 * Spawns enemy waves at the current map's tagged points and records level progress.
 * makeGangstersWaveDefaultMode sizes the wave from point count, level and kills still needed,
 * splits it into fighting, random-walk and hiding counts, then alternates the prefabs across
 * points. makeGangstersLevel raises the level, saves it if higher than stored and shows the win
 * screen.
 */
using UnityEngine;

public class GangsterManagerS : MonoBehaviour
{
	public static GangsterManagerS gangsterManagerSScript;

	public GameObject[] gangsters;//敌人预设: 匪徒, 僵尸

	void Awake ()
	{
		gangsterManagerSScript = this;
	}

	public void makeGangstersWaveDefaultMode ()
	{
		GameObject[] points = GameObject.FindGameObjectsWithTag("GangstersPoint" + GameData.curMapPos);
		int count = Mathf.Min(points.Length, 1 + LevelLineFire.curSelectLevel);
		count = Mathf.Min(count, GameData.needKillCount - GameData.gCountKilled_DefaultMode);

		GangsterCS.ResetGangster();
		// Four points, level 2, 8 needed and 6 killed: min(4, 3, 2) = 2, giving 1 fighting, 0
		// random walking and 1 hiding.
		GangsterCS.fightingGCount = (count + 1) / 2;
		GangsterCS.randomWalkGCount = count / 4;
		GangsterCS.hideGCount = count - GangsterCS.fightingGCount - GangsterCS.randomWalkGCount;

		for (int i = 0; i < count; i++)
		{
			Transform point = points[i].transform;
			Instantiate(gangsters[i % gangsters.Length], point.position, point.rotation);
		}
	}

	public void makeGangstersLevel ()
	{
		if (Player.bGameOver)
		{
			return;
		}
		LevelLineFire.curSelectLevel++;
		if (LevelLineFire.curSelectLevel > GameData.level_DefaultMode_MAP[GameData.curMapPos - 1])
		{
			GameData.saveLevel_DefaultMode_MAP(GameData.curMapPos - 1, LevelLineFire.curSelectLevel);
		}
		OverLineFire.overLineFireScript.showGameOver(true);
	}
}
