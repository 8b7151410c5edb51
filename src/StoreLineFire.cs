/*
 * Runs the out-of-game store screens. ShowStore writes the requested tab into GameData.gameState
 * and shows only that tab's panel. ResponseStoreBtn first handles buttons valid on any tab, then
 * reads the rest by current state. Play from the map tab builds the chosen map, switches to
 * GAMEPLAY and hands over to GameSniper and the HUD. Several buttons only make a static call on an
 * Android Java class. PlayLineFire reaches this instance through storeLineFireScript to come back
 * here.
 */
using UnityEngine;

public class StoreLineFire : MonoBehaviour {

    public GameObject storeObj;
    public GameObject weaponObj;
    public GameObject settingObj;
    public GameObject shopObj;
    public GameObject mapObj;
    public GameObject rankObj;

    public UISlider sensitivity;
    public UILabel sensitivityLabel;
    public Light dLight;

    public Material map1Skybox;

    public GameObject[] maps;
    public GameObject[] mapSelected;

    public GameObject[] unlockSelected;

    public UILabel coins;

    public static StoreLineFire storeLineFireScript;

    public UILabel[] levelLabels;
    public UILabel[] customLabels;
	// Use this for initialization
	void Start () {
        storeLineFireScript = this;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void ShowStore(GameState gameState)
    {
        // Every call refreshes the weapon tab's coin label before switching panels.
        WeaponLineFire.weaponLineFireScript.updateStoreData();
        switch (gameState)
        {
            case GameState.GAMEMAP:
                GameData.gameState = GameState.GAMEMAP;
                LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
                storeObj.SetActiveRecursively(true);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(false);
                mapObj.SetActiveRecursively(true);
                rankObj.SetActive(false);
                // Clears all map highlights and shows unlockSelected[0] and [1] for maps 2 and 3
                // while mapBActivate marks them inactive. It then highlights the current map;
                // curMap counts from 1, so map 2 lights mapSelected[1].
                for (int i = 0; i < mapSelected.Length; i++)
                {
                    mapSelected[i].SetActive(false);
                }
                if (GameData.mapBActivate[1])
                {
                    unlockSelected[0].SetActive(false);
                }
                else
                {
                    unlockSelected[0].SetActive(true);
                }
                if (GameData.mapBActivate[2])
                {
                    unlockSelected[1].SetActive(false);
                }
                else
                {
                    unlockSelected[1].SetActive(true);
                }
                mapSelected[GameData.curMap - 1].SetActive(true);
                break;
            case GameState.GAMESHOP:
                GameData.gameState = GameState.GAMESHOP;
                LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
                storeObj.SetActiveRecursively(true);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(true);
                mapObj.SetActive(false);
                rankObj.SetActive(false);
                break;
            case GameState.GAMESETTING:
                GameData.gameState = GameState.GAMESETTING;
                LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
                mapObj.SetActive(false);
                storeObj.SetActiveRecursively(true);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(true);
                shopObj.SetActiveRecursively(false);
                rankObj.SetActive(false);
                // Inverts OnSensitivity by removing its 0.03 offset and truncating to hundredths,
                // so a stored 0.53 puts the slider back near 0.5.
                this.sensitivity.sliderValue = (int)((GameData.sensitivityValue - 0.03f) * 100) * 0.01f;
                break;
            case GameState.GAMESWITCHWEAPONS:
                GameData.gameState = GameState.GAMESWITCHWEAPONS;
                LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
                mapObj.SetActive(false);
                storeObj.SetActiveRecursively(true);
                weaponObj.SetActiveRecursively(true);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(false);
                rankObj.SetActive(false);
                WeaponLineFire.weaponLineFireScript.ShowWeapons();
                WeaponLineFire.weaponLineFireScript.ShowWeapon();
                break;
            case GameState.GAMERANK:
                GameData.gameState = GameState.GAMERANK;
                LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
                mapObj.SetActive(false);
                storeObj.SetActiveRecursively(true);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(false);
                rankObj.SetActive(true);
                // Both label arrays are filled in step, so customLabels and both score arrays need
                // at least levelLabels.Length entries.
                for (int i = 0; i < levelLabels.Length; i++)
                {
                    levelLabels[i].text = "" + GameData.level_DefaultMode_MAP[i];
                    customLabels[i].text = "" + GameData.custom_DefaultMode_MAP[i];
                }
                break;
            // Reached for GAMEPLAY and GAMEMENU: hides the whole store without touching gameState,
            // which callers set themselves.
            default:
                LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
                storeObj.SetActiveRecursively(false);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(false);
                mapObj.SetActive(false);
                rankObj.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Tab and navigation buttons are handled whatever the current state, each returning at once;
    /// only then are the remaining names read by current tab.
    /// </summary>
    public void ResponseStoreBtn(string btnname)
    {
        WeaponLineFire.weaponLineFireScript.updateStoreData();
        if("CoinsBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMESHOP);
            return;
        }
        if ("SettingsBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMESETTING);
            return;
        }
        if ("MapBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMEMAP);
            return;
        }
        if ("WeaponsBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMESWITCHWEAPONS);
            return;
        }
        if ("PlayBtn".Equals(btnname))
        {
            // From the map tab this starts a match. curMap is copied to curMapPos and built as a
            // 0-based index. gameState is set to GAMEPLAY before ShowStore(GAMEPLAY) because that
            // branch only hides panels. GameSniper then starts and the HUD labels are filled. Each
            // Java class handle is disposed right after its single static call.
            if (GameData.gameState == GameState.GAMEMAP)
            {
                LevelLineFire.levelLineFireScript.ShowLevelLineFire(false);
                GameData.curMapPos = GameData.curMap;
                CreateMap(GameData.curMapPos - 1);
                GameData.gameState = GameState.GAMEPLAY;
                ShowStore(GameState.GAMEPLAY);
                GameSniper.gameSniperScript.startGame();
                PlayLineFire.playLineFireScript.updatePlayData();
                AndroidJavaClass m_cls = new AndroidJavaClass("com.gamemenu.engine.SDK");
                m_cls.CallStatic("onHideBanner");
                m_cls.Dispose();
            }
            else
            {
                // From any other tab, Play hides the store panels and opens level selection
                // instead.
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(false);
                mapObj.SetActive(false);
                rankObj.SetActive(false);
                LevelLineFire.levelLineFireScript.ShowLevelLineFire(true);
            }
            return;
        }
        if ("BackBtn".Equals(btnname))
        {
            // GAMEMENU falls to ShowStore's default branch, so the store is hidden before the menu
            // is shown.
            ShowStore(GameState.GAMEMENU);
            MenuLineFire.menuLineFireScript.ShowMenu();
            AndroidJavaClass m_cls = new AndroidJavaClass("com.gamemenu.engine.SDK");
            m_cls.CallStatic("onGameMenuHome");
            m_cls.Dispose();
            return;
        }
        if ("RankBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMERANK);
            return;
        }
        if ("TaskBtn".Equals(btnname))
        {

            AndroidJavaClass m_cls = new AndroidJavaClass("com.gamemenu.engine.SDK");
            m_cls.CallStatic("onShowMore");
            m_cls.Dispose();
            return;
        }
        if ("SniperBtn".Equals(btnname))
        {

            AndroidJavaClass m_cls = new AndroidJavaClass("com.gamemenu.engine.SDK");
            m_cls.CallStatic("onShowMore");
            m_cls.Dispose();
            return;
        }
        // On the shop tab PayCoinsBtnShop returns without any effect.
        switch (GameData.gameState)
        {
            case GameState.GAMESHOP:
                if ("PayCoinsBtnShop".Equals(btnname))
                {
                    return;
                }
                break;
            case GameState.GAMEMAP:
                // Map buttons carry a 1-based number: Map2 gives index 2 and mapIndex 1. A locked
                // map costs mapPrice[mapIndex - 1], so map 2 uses the first price, and a zero Buy
                // result ends the press with nothing selected. After unlocking, the map tab is
                // redrawn before the new map is highlighted and stored as curMap.
                if (btnname.StartsWith("Map"))
                {
                    int index = int.Parse(btnname.Replace("Map",""));
                    int mapIndex = index - 1;
                    if(!GameData.mapBActivate[mapIndex])
                    {
                        int bb = GameData.Buy("1", GameData.mapPrice[(mapIndex - 1)]);
                        if(bb == 0)
                        {
                            return;
                        }
                        GameData.saveMapBActivate(mapIndex,true);
                        coins.text = "" + GameData.coinCount;
                        ShowStore(GameState.GAMEMAP);
                    }
                    for (int i = 0; i < mapSelected.Length; i++)
                    {
                        mapSelected[i].SetActive(false);
                    }
                    mapSelected[index - 1].SetActive(true);
                    GameData.curMap = index;
                }
                // Any press reaching here on the map tab, map button or not, hides the panels and
                // opens level selection.
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(false);
                mapObj.SetActive(false);
                rankObj.SetActive(false);
                LevelLineFire.levelLineFireScript.ShowLevelLineFire(true);
                break;
            case GameState.GAMERANK:
                // Every rank-tab button here ends in the same static call.
                if ("Rank".Equals(btnname))
                {
                    AndroidJavaClass m_cls = new AndroidJavaClass("com.gamemenu.engine.SDK");
                    m_cls.CallStatic("onShowMore");
                    m_cls.Dispose();
                    return;
                }
                if ("ACHV".Equals(btnname))
                {
                    AndroidJavaClass m_cls = new AndroidJavaClass("com.gamemenu.engine.SDK");
                    m_cls.CallStatic("onShowMore");
                    m_cls.Dispose();
                    return;
                }
                if (btnname.StartsWith("LevelBtn"))
                {
                    AndroidJavaClass m_cls = new AndroidJavaClass("com.gamemenu.engine.SDK");
                    m_cls.CallStatic("onShowMore");
                    m_cls.Dispose();
                    return;
                }
                if (btnname.StartsWith("CustomlBtn"))
                {
                    AndroidJavaClass m_cls = new AndroidJavaClass("com.gamemenu.engine.SDK");
                    m_cls.CallStatic("onShowMore");
                    m_cls.Dispose();
                    return;
                }
                break;
            default:
                break;
        }
    }

    private void CreateMap(int index)
    {
        // Destroys every object tagged MAP first so only the new map exists; light intensity and
        // skybox are set the same whatever the index.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("MAP");
        foreach (GameObject obj in objs)
        {
            GameObject.DestroyObject(obj.gameObject);
        }
        Instantiate(maps[index]);
        dLight.intensity = 0.3f;
        RenderSettings.skybox = map1Skybox;
    }

    public void OnSensitivity()
    {
        // Truncates the slider to hundredths and adds 0.03, e.g. 0.5 gives 0.53, so slider values
        // from 0 to 1 never give less than 0.03.
        GameData.sensitivityValue = (int)(sensitivity.sliderValue * 100) * 0.01f + 0.03f;
        sensitivityLabel.text = "Adjust Sensitivity:" + GameData.sensitivityValue;
    }
}
