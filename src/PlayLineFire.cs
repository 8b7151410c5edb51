/*
 * Runs the in-game HUD: it copies GameData and Player's static values into labels and sprites,
 * turns HUD button names into actions, and counts down the level timer. ShowPlay enters GAMEPLAY
 * and sets up the panels. Update does nothing outside GAMEPLAY; otherwise it swaps the zoom slider
 * against the switch and back buttons by Player.bSight and blinks empty-stock icons.
 * ResponsePlayBtn refreshes labels through updatePlayData after purchases and weapon switches, and
 * StartShowTime keeps one ShowTime coroutine ticking each second.
 */
using UnityEngine;
using System.Collections;


public class PlayLineFire : MonoBehaviour {

    public GameObject playObj;

    public UISlider cameraFovS;
    private float preCameraFovSV = 0;

    public GameObject backObj;
    public GameObject switchObj;

    public GameObject hideObj;
    public GameObject nohideObj;

    public UILabel gunClip;
    public UILabel medicalCount;
    public UILabel coinsCount;
    public UISlider bloodValue;
    public UILabel gCount;
    public UILabel level;
    public UILabel killCount;

    private Player playerScript;

    public UISlicedSprite medicalSS;
    public UISlicedSprite clipSS;
    public UISlicedSprite gSS;

    private float timeS = 0;
    private float switchWTime = 0;

    public UISprite weaponSS;

    public GameObject yd;

    public static PlayLineFire playLineFireScript;

    public GameObject playerObj;
    public GameObject Slight;
    public Joystick js;

    private float playTime;

    public UILabel limitTime;

	// Use this for initialization
	void Start () {
        playLineFireScript = this;
        preCameraFovSV = cameraFovS.sliderValue;
        // Maps the 0–1 slider linearly onto fovmin..fovmax: 0 gives fovmin, 1 gives fovmax, 0.5
        // the midpoint. preCameraFovSV keeps the value so DoCameraFovS can detect later moves.
        GameData.fov = cameraFovS.sliderValue * (GameData.fovmax - GameData.fovmin) + GameData.fovmin;
	}
	
	// Update is called once per frame
	void Update () {

        if (GameData.gameState != GameState.GAMEPLAY)
        {
            return;
        }
        // Acts only when the current visibility differs from what Player.bSight calls for, so the
        // recursive activation runs once per change rather than every frame.
        if (Player.bSight)
        {
            if (!cameraFovS.gameObject.active)
            {
                cameraFovS.gameObject.SetActiveRecursively(true);
                switchObj.gameObject.SetActiveRecursively(false);
                backObj.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            if (cameraFovS.gameObject.active)
            {
                cameraFovS.gameObject.SetActiveRecursively(false);
                switchObj.gameObject.SetActiveRecursively(true);
                backObj.gameObject.SetActiveRecursively(true);
            }
        }

        SSColor(medicalSS,GameData.medicalCount);
        // Gun index 8 blinks the separate gSS icon; every other gun blinks clipSS when its clip
        // count runs out.
        if (GameData.curSelectedGun == 8)
        {
            SSColor(gSS, GameData.gunsBulletsClip[GameData.curSelectedGun]);   
        }
        else
        {
            SSColor(clipSS, GameData.gunsBulletsClip[GameData.curSelectedGun]);   
        }
	}

    /// <summary>
    /// Blinks a sprite between white and red while count is zero or less, at most once per 0.5 s,
    /// using the shared timestamp timeS. The timeS == Time.time test lets a second call in the same
    /// frame toggle too, so empty medical and ammo icons blink together. Trace: timeS 0, a call at
    /// t=3.0 turns white to red and sets timeS to 3.0; a call at 3.2 does nothing; a call at 3.6
    /// turns it back to white. With stock left, the sprite returns to white once any blinking has
    /// happened.
    /// </summary>
    public void SSColor(UISlicedSprite ss,int count)
    {
        if (count <= 0)
        {
            if (Time.time - timeS > 0.5f || timeS == Time.time)
            {
                timeS = Time.time;
                if (ss.color == Color.white)
                {
                    ss.color = Color.red;
                }
                else
                {
                    ss.color = Color.white;
                }
            }
        }
        else
        {
            if (timeS != 0)
                ss.color = Color.white;
        }
    }

    /// <summary>
    /// Dispatches a HUD button by name; many branches only set static Player flags for the player
    /// script to pick up, and unknown names do nothing.
    /// </summary>
    public void ResponsePlayBtn(string btnname)
    {


        if ("ReloadBtn".Equals(btnname))
        {
            Player.bPressedReloadBtn = true;
        }
        else if ("JumpBtn".Equals(btnname))
        {
            Player.bPressedJumpBtn = true;
        }
        else if ("SlightBtn".Equals(btnname))
        {
            Player.bPressedSightBtn = true;
            // Only for guns 4 and 1: while sighted, the crouch state picks hideObj or nohideObj,
            // and when not sighted both are hidden. The Player reference is looked up lazily on
            // the _Player object and cached.
            if (GameData.curSelectedGun == 4 || GameData.curSelectedGun == 1)
            {
                if (Player.bSight)
                {
                    if(!playerScript)
                    {
                        playerScript = GameObject.Find("_Player").GetComponent<Player>();
                    }
                    if (playerScript.bSquat)
                    {
                        hideObj.SetActiveRecursively(true);
                        nohideObj.SetActiveRecursively(false);
                    }
                    else
                    {
                        hideObj.SetActiveRecursively(false);
                        nohideObj.SetActiveRecursively(true);
                    }
                }
                else
                {
                    hideObj.SetActiveRecursively(false);
                    nohideObj.SetActiveRecursively(false);
                }
            }
            
        }
        else if("BackBtn".Equals(btnname))
        {
            Ads.ads.showAllAds();
            Ads.ads.displayAdmob();
            GameData.saveGunBullets();
            GameObject[] npcs = GameObject.FindGameObjectsWithTag("GangstersDeath");
            foreach (GameObject item in npcs)
            {
                Destroy(item.gameObject);
            }
            npcs = GameObject.FindGameObjectsWithTag("Gangsters");
            foreach (GameObject item in npcs)
            {
                Destroy(item.gameObject);
            }
            GameData.saveGunBullets();

            
            playObj.SetActiveRecursively(false);

            // Random.Range with int bounds excludes the maximum, so this yields 0 or 1 and each
            // store tab opens about half the time.
            if (Random.Range(0, 2) == 0)
            {
                StoreLineFire.storeLineFireScript.ShowStore(GameState.GAMEMAP);
            }
            else
            {
                StoreLineFire.storeLineFireScript.ShowStore(GameState.GAMESWITCHWEAPONS);
            }
        }
        else if("HideBtn".Equals(btnname))
        {
            // The two panels are kept exclusive: HideBtn shows nohideObj and calls DoNoHide, while
            // ShootBtn below does the reverse.
            hideObj.SetActiveRecursively(false);
            nohideObj.SetActiveRecursively(true);
            if (!playerScript)
            {
                playerScript = GameObject.Find("_Player").GetComponent<Player>();
            }
            if (playerScript)
            {
                playerScript.DoNoHide();
            }
        }
        else if ("ShootBtn".Equals(btnname))
        {
            hideObj.SetActiveRecursively(true);
            nohideObj.SetActiveRecursively(false);
            if (!playerScript)
            {
                playerScript = GameObject.Find("_Player").GetComponent<Player>();
            }
            if (playerScript)
            {
                playerScript.DoHide();
            }
        }
        else if ("SwitchBtn".Equals(btnname))
        {
            // Ignores presses within 1 s of the last accepted switch or after game over;
            // switchWTime advances only on an accepted press.
            if (Time.time - switchWTime <= 1 || Player.bGameOver)
            {
                return;
            }
            switchWTime = Time.time;
            hideObj.SetActiveRecursively(false);
            nohideObj.SetActiveRecursively(true);
            // Cycles weapons: guns 4 or 1 go to 9, 9 goes to 8, 8 goes to the saved
            // curSelectedJiQiang, and any other gun goes to the saved curSelectedAwp.
            if (GameData.curSelectedGun == 4 || GameData.curSelectedGun == 1)
            {
                GameSniper.gameSniperScript.switchWeapon(9);
            }
            else if (GameData.curSelectedGun == 9)
            {
                GameSniper.gameSniperScript.switchWeapon(8);
            }
            else if (GameData.curSelectedGun == 8)
            {
                GameSniper.gameSniperScript.switchWeapon(GameData.curSelectedJiQiang);
            }
            else
            {
                GameSniper.gameSniperScript.switchWeapon(GameData.curSelectedAwp);
            }
            updatePlayData();
            ShowWeaponSS();
            
        }
        else if ("ClipBtn".Equals(btnname))
        {
            // A nonzero ClickBuy result is added to the current gun's stored clip count; zero
            // leaves data and labels untouched.
            int bigPackageCount = GameData.ClickBuy(5, GameData.gunsBulletsPrice[GameData.curSelectedGun]);
            if (bigPackageCount != 0)
            {
                GameData.saveGunBulletsClip(GameData.curSelectedGun,GameData.gunsBulletsClip[GameData.curSelectedGun] + bigPackageCount);
                updatePlayData();
            }
        }
        else if ("MedicalBtn".Equals(btnname))
        {
            if (GameData.medicalCount > 0)
            {
                // A full bar returns early, so no kit is used and the HUD is not refreshed.
                // Otherwise a kit heals 40, capped at 100 (80 becomes 100), and the pre-decrement
                // lowers medicalCount before it is saved. With no kits the press tries to buy 5
                // instead.
                if (Player.lifeValue >= 100)
                {
                    return;
                }
                GameSoundController.gameSoundControllerScript.DrinkMedkitSound();
                Player.lifeValue += 40;
                if (Player.lifeValue > 100)
                {
                    Player.lifeValue = 100;
                }
                GameData.saveMedical(--GameData.medicalCount);
            }
            else
            {
                int medCount =  GameData.ClickBuy(5, GameData.medicalPrice);
                if (medCount != 0)
                {
                    GameData.saveMedical(GameData.medicalCount + medCount);
                }
            }
            updatePlayData();
        }
        else if("GenageBtn".Equals(btnname))
        {
            // The first press only switches to gun 8; pressing again while it is selected tries to
            // buy one of its clips.
            if (GameData.curSelectedGun != 8)
            {
                GameSniper.gameSniperScript.switchWeapon(8);
            }
            else
            {
                int bigPackageCount = GameData.ClickBuy(1, GameData.gunsBulletsPrice[8]);
                if (bigPackageCount != 0)
                {
                    GameData.saveGunBulletsClip(8,GameData.gunsBulletsClip[8] + bigPackageCount);
                    updatePlayData();
                }
            }
        }
    }

    public void updatePlayData()
    {
        // Gun 8 shows 0 here because its total appears in gCount as clips times bullets per clip
        // plus loose bullets, e.g. 3 clips of 5 plus 2 gives 17.
        if (GameData.curSelectedGun == 8)
        {
            gunClip.text = "" + 0;
        }
        else
        {
            gunClip.text = "" + GameData.gunBullets[GameData.curSelectedGun] + "/" + GameData.gunsBulletsClip[GameData.curSelectedGun];
        }
        medicalCount.text = "" + GameData.medicalCount;
        coinsCount.text = "" + GameData.coinCount;
        // Life 0–100 maps onto the slider's 0–1 range, e.g. 75 becomes 0.75.
        bloodValue.sliderValue = Player.lifeValue * 0.01f;

        gCount.text = "" + (GameData.gunsBulletsClip[8] * GameData.gunsBulletsPerClip[8] + GameData.gunBullets[8]);
        // Shows needKillCount minus gCountKilled_DefaultMode over needKillCount, e.g. 10 needed
        // and 3 counted gives 7/10.
        killCount.text = "" + (GameData.needKillCount - GameData.gCountKilled_DefaultMode) + "/" + GameData.needKillCount;
    }


    public void HideYD()
    {
        yd.SetActive(false);
    }

    public void ShowPlay()
    {
        GameData.saveSensitivityValue(GameData.sensitivityValue);
        GameData.saveTerroristsIntelligent(GameData.terroristsIntelligent);


        GameData.gameState = GameState.GAMEPLAY;
        playObj.SetActiveRecursively(true);
        hideObj.SetActiveRecursively(false);
        nohideObj.SetActiveRecursively(true);
        // Custom mode hides the timer and level panels through their parents and starts no
        // countdown; other modes show the level and restart the timer from now.
        if (GameData.curMode == GameMode.Custom)
        {
            limitTime.transform.parent.gameObject.SetActive(false);
            level.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            limitTime.transform.parent.gameObject.SetActive(true);
            level.transform.parent.gameObject.SetActive(true);
            level.text = "L:" + LevelLineFire.curSelectLevel;
            StartShowTime();
        }
        // yd appears while the saved descCount is 3 or less, bumps the count each time, and hides
        // itself after 10 s via HideYD.
        if (GameData.descCount <= 3)
        {
            yd.SetActive(true);
            GameData.saveDescCount(GameData.descCount + 1);
            Invoke("HideYD", 10);
        }
        else
        {
            yd.SetActive(false);
        }
        ShowWeaponSS();
    }

    public void DoCameraFovS()
    {
        // Moves under 0.05 are ignored, and preCameraFovSV changes only when a move is applied, so
        // a slow drag still builds up to a step. The field of view becomes slider times 37 plus
        // fovmin, e.g. 0.5 gives fovmin + 18.5, and goes straight to the main camera.
        if (Mathf.Abs(preCameraFovSV - cameraFovS.sliderValue) >= 0.05f)
        {
            GameData.fov = cameraFovS.sliderValue * 37f + GameData.fovmin;
            preCameraFovSV = cameraFovS.sliderValue;
            Camera.mainCamera.fov = GameData.fov;
        }
    }

    public void ShowWeaponSS()
    {
        Debug.Log("GameData.curSelectedGun:" + GameData.curSelectedGun);
        // Picks the HUD icon by gun index; indices outside 0–12 keep this initial name, and 7 and
        // 12 share an icon.
        string spriteName = "WB_awp_2";
        switch (GameData.curSelectedGun)
        {
            case 0:
                spriteName = "WX_MP7_2";
                break;
            case 1:
                spriteName = "WB_awp_2";
                break;
            case 2:
                spriteName = "WX_AK47_2";
                break;
            case 3:
                spriteName = "WX_PPSh41_2";
                break;
            case 4:
                spriteName = "WX_awp2_2";
                break;
            case 5:
                spriteName = "WX_Kriss_2";
                break;
            case 6:
                spriteName = "WX_M16A2_2";
                break;
            case 7:
                spriteName = "WX_XCR_2";
                break;
            case 8:
                spriteName = "WX_HK417_2";
                break;
            case 9:
                spriteName = "WX_Saiga12K_2";
                break;
            case 10:
                spriteName = "WX_FNFAL_2";
                break;
            case 11:
                spriteName = "WX_K1A1_2";
                break;
            case 12:
                spriteName = "WX_XCR_2";
                break;

        }
        weaponSS.spriteName = spriteName;
    }

    public void StartShowTime()
    {
        playTime = Time.time;
        // Stopping by name before starting by name ends any earlier countdown, so only one timer
        // runs.
        StopCoroutine("ShowTime");
        StartCoroutine("ShowTime");
    }

    IEnumerator ShowTime()
    {
        int ilt = 0;
        ilt = 1;
        while (ilt >= 0)
        {
            if (GameData.gameState != GameState.GAMEPLAY)
            {
                StopCoroutine("ShowTime");
                break;
            }
            // Remaining seconds are limitTime minus time since StartShowTime, truncated, e.g.
            // limit 60 after 15.7 s shows 44; at zero or below it sets game over and calls
            // showGameOver(false).
            ilt = (int)(GameData.limitTime - (Time.time - playTime));
            limitTime.text = "" + ilt;
            if (ilt <= 0)
            {
                Player.bGameOver = true;
                OverLineFire.overLineFireScript.showGameOver(false);
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
