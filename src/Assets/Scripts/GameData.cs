/*
 * Holds settings, prices, saved progress and the current round's counters as static fields.
 * readData fills the saved ones from PlayerPrefs, with defaults for missing keys, and each save
 * method changes a field and its PlayerPrefs key together. Gun tables have 10 entries indexed by
 * gun; map tables have 3, indexed by map number minus one. ClickBuy takes coins only when the
 * whole purchase is affordable.
 */
using UnityEngine;

public class GameData
{
	public static GameState gameState;
	public static GameMode curMode = GameMode.DefaultMode;
	public static bool isSound = true;

	//枪: 0..7 商店里的枪, 8 手雷, 9 狙击枪之后切换的枪
	public static int[] gunsPrice = {0, 0, 3000, 4000, 8000, 5000, 6000, 9000, 0, 0};
	public static int[] gunsBulletsPrice = {20, 30, 25, 25, 40, 30, 30, 35, 100, 25};
	/// <summary>
	/// Also the default bullet count loaded into each gun when none is saved.
	/// </summary>
	public static int[] gunsBulletsPerClip = {30, 5, 30, 71, 10, 30, 30, 30, 1, 8};
	public static float[] gunsAttackPower = {60f, 200f, 80f, 60f, 250f, 70f, 90f, 100f, 300f, 120f};
	public static float[] DMGS = {1.5f, 4.5f, 2f, 1.5f, 4.8f, 1.8f, 2.2f, 2.5f, 5f, 3f};
	public static float[] FRATES = {4.5f, 1f, 4f, 4.8f, 1.2f, 4.6f, 3.8f, 3.5f, 0.5f, 2f};
	public static bool[] gunBActivate;
	public static int[] gunBullets;//枪里的子弹
	public static int[] gunsBulletsClip;//备用弹夹
	public static int curSelectedGun;
	public static int curSelectedAwp;
	public static int curSelectedJiQiang;

	//地图 1..3
	public static bool[] mapBActivate;
	public static int[] mapPrice = {2000, 4000};
	public static int[] level_DefaultMode_MAP;
	public static int[] custom_DefaultMode_MAP;
	public static int curMap = 1;
	/// <summary>
	/// Map number from 1; GangsterManagerS uses it as the point tag suffix and, minus one, as the
	/// level array index.
	/// </summary>
	public static int curMapPos = 1;

	public static int coinCount;
	public static int medicalCount;
	public static int medicalPrice = 100;
	public static float sensitivityValue;
	public static float terroristsIntelligent;
	public static float fov = 57f;
	public static float fovmin = 20f;
	public static float fovmax = 57f;
	public static int descCount;

	//本局
	public static float limitTime;
	public static int needKillCount;
	public static int gCountKilled_DefaultMode;
	public static int kills;
	public static int rewardCoins;
	public static int getScore;

	//游戏开始时读取保存的数据
	public static void readData()
	{
		gameState = GameState.GAMEMENU;
		coinCount = PlayerPrefs.GetInt("coinCount", 1000);
		medicalCount = PlayerPrefs.GetInt("medicalCount", 3);
		sensitivityValue = PlayerPrefs.GetFloat("sensitivityValue", 0.5f);
		terroristsIntelligent = PlayerPrefs.GetFloat("terroristsIntelligent", 0f);
		descCount = PlayerPrefs.GetInt("descCount", 0);
		curSelectedAwp = PlayerPrefs.GetInt("curSelectedAwp", 1);
		curSelectedJiQiang = PlayerPrefs.GetInt("curSelectedJiQiang", 0);
		curSelectedGun = curSelectedAwp;

		gunBActivate = new bool[10];
		gunBullets = new int[10];
		gunsBulletsClip = new int[10];
		for (int i = 0; i < 10; i++)
		{
			gunBActivate[i] = PlayerPrefs.GetInt("gunBActivate" + i, gunsPrice[i] == 0 ? 1 : 0) == 1;
			gunBullets[i] = PlayerPrefs.GetInt("gunBullets" + i, gunsBulletsPerClip[i]);
			// Spare clips default to 3 for gun 8 and 5 for the others.
			gunsBulletsClip[i] = PlayerPrefs.GetInt("gunsBulletsClip" + i, i == 8 ? 3 : 5);
		}

		mapBActivate = new bool[3];
		level_DefaultMode_MAP = new int[3];
		custom_DefaultMode_MAP = new int[3];
		for (int i = 0; i < 3; i++)
		{
			// Only the first map is unlocked by default, and each map's level starts at 1.
			mapBActivate[i] = PlayerPrefs.GetInt("mapBActivate" + i, i == 0 ? 1 : 0) == 1;
			level_DefaultMode_MAP[i] = PlayerPrefs.GetInt("level_DefaultMode_MAP" + i, 1);
			custom_DefaultMode_MAP[i] = PlayerPrefs.GetInt("custom_DefaultMode_MAP" + i, 0);
		}
	}

	public static int Buy(string kind, int price)
	{
		return ClickBuy(1, price);
	}

	/// <summary>
	/// All or nothing: with 1000 coins, 2 at 300 costs 600, leaves 400 and returns 2; 3 at 400
	/// would cost 1200, so it returns 0 and coins stay.
	/// </summary>
	public static int ClickBuy(int count, int price)
	{
		if (coinCount < count * price)
		{
			return 0;
		}
		saveCoinCount(coinCount - count * price);
		return count;
	}

	public static void saveCoinCount(int count)
	{
		coinCount = count;
		PlayerPrefs.SetInt("coinCount", count);
	}

	public static void saveMedical(int count)
	{
		medicalCount = count;
		PlayerPrefs.SetInt("medicalCount", count);
	}

	public static void saveSensitivityValue(float value)
	{
		sensitivityValue = value;
		PlayerPrefs.SetFloat("sensitivityValue", value);
	}

	public static void saveTerroristsIntelligent(float value)
	{
		terroristsIntelligent = value;
		PlayerPrefs.SetFloat("terroristsIntelligent", value);
	}

	public static void saveDescCount(int count)
	{
		descCount = count;
		PlayerPrefs.SetInt("descCount", count);
	}

	public static void saveCurSelectedAwp(int gun)
	{
		curSelectedAwp = gun;
		PlayerPrefs.SetInt("curSelectedAwp", gun);
	}

	public static void saveCurSelectedJiQiang(int gun)
	{
		curSelectedJiQiang = gun;
		PlayerPrefs.SetInt("curSelectedJiQiang", gun);
	}

	public static void saveGunBActivate(int gun, bool bActivate)
	{
		gunBActivate[gun] = bActivate;
		PlayerPrefs.SetInt("gunBActivate" + gun, bActivate ? 1 : 0);
	}

	public static void saveGunBulletsClip(int gun, int count)
	{
		gunsBulletsClip[gun] = count;
		PlayerPrefs.SetInt("gunsBulletsClip" + gun, count);
	}

	/// <summary>
	/// Writes the gunBullets array as it stands, so callers change the array before calling.
	/// </summary>
	public static void saveGunBullets()
	{
		for (int i = 0; i < gunBullets.Length; i++)
		{
			PlayerPrefs.SetInt("gunBullets" + i, gunBullets[i]);
		}
	}

	public static void saveMapBActivate(int map, bool bActivate)
	{
		mapBActivate[map] = bActivate;
		PlayerPrefs.SetInt("mapBActivate" + map, bActivate ? 1 : 0);
	}

	public static void saveLevel_DefaultMode_MAP(int map, int level)
	{
		level_DefaultMode_MAP[map] = level;
		PlayerPrefs.SetInt("level_DefaultMode_MAP" + map, level);
	}
}
