/*
 * Runs the weapon store tab, with guns shown four to a page over two pages. Each slot shows lock
 * state, unlock or ammo price, clip count and scaled stats from GameData. ResponseWeaponsBtn turns
 * slot numbers in button names into gun indices, buys clips, and unlocks or equips guns, redrawing
 * through ShowWeapons. StoreLineFire calls updateStoreData to refresh the coin label.
 */
using UnityEngine;

public class WeaponLineFire : MonoBehaviour {

    /// <summary>
    /// 武器选择
    /// </summary>
    public GameObject[] weaponsObjs;
    /// <summary>
    /// pageCount times countInPage covers weaponsCount, and a gun index is curPage * countInPage +
    /// slot, e.g. page 1 slot 2 is gun 6.
    /// </summary>
    private int curPage = 0;
    private int pageCount = 2;
    private int countInPage = 4;
    private int weaponsCount = 8;

    public GameObject[] bulletPriceBg;
    public UILabel[] bulletPrice;

    public GameObject[] unlockPriceBg;
    public UILabel[] unlockPrice;

    public GameObject[] equip;

    public UILabel[] equipLabel;

    public UILabel[] dmgsLabel;
    public UILabel[] fratesLabel;
    public UILabel[] bulletCount;
    public UILabel coins;
    public GameObject[] wlocks;

    /// <summary>
    /// Gun targeted by the last slot button, which may be locked and so differ from
    /// GameData.curSelectedGun.
    /// </summary>
    private int curSelectedGun = 0;

    public static WeaponLineFire weaponLineFireScript;
	// Use this for initialization
	void Start () {
        weaponLineFireScript = this;
        curSelectedGun = GameData.curSelectedGun;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowWeapons()
    {
        #region
        // Hides every page first so objects from the previous page don't stay visible.
        foreach (GameObject obj in weaponsObjs)
        {
            obj.SetActiveRecursively(false);
        }
        #endregion
        #region
        for (int i = 0; i < countInPage; i++)
        {
            int posIndex = curPage * countInPage + i;
            if (posIndex < weaponsCount)
            {
                weaponsObjs[curPage * countInPage + i].SetActiveRecursively(true);
            }

            // posIndex % countInPage equals the slot i, so the same lock icons serve each page.
            int curSeclectPosIndex = posIndex % countInPage;
            if (GameData.gunBActivate[posIndex])
            {
                wlocks[curSeclectPosIndex].SetActiveRecursively(false);
            }
            else
            {
                wlocks[curSeclectPosIndex].SetActiveRecursively(true);
            }
            
        }
        #endregion
        #region
        for (int i = 0; i < countInPage; i++)
        {
            int gunIndex = curPage * countInPage + i;
            // Unlocked guns show the price of 10 bullets, e.g. price 3 shows "x10  30", plus the
            // Equip button; locked guns show the unlock price instead.
            if (GameData.gunBActivate[gunIndex])
            {
                unlockPrice[i].gameObject.SetActiveRecursively(false);
                bulletPriceBg[i].SetActiveRecursively(true);
                unlockPriceBg[i].SetActiveRecursively(false);
                bulletPrice[i].gameObject.SetActiveRecursively(true);
                bulletPrice[i].text = "x10" + "  " + GameData.gunsBulletsPrice[gunIndex] * 10;
                equip[i].SetActive(true);
            }
            else
            {
                unlockPrice[i].gameObject.SetActiveRecursively(true);
                unlockPrice[i].text = "" + GameData.gunsPrice[gunIndex];
                bulletPriceBg[i].SetActiveRecursively(false);
                unlockPriceBg[i].SetActiveRecursively(true);
                bulletPrice[i].gameObject.SetActiveRecursively(false);
                equip[i].SetActive(false);
            }
            // A gun reads Equiped when it is either saved choice, so two slots can show it at
            // once.
            if (gunIndex == GameData.curSelectedAwp || gunIndex == GameData.curSelectedJiQiang)
            {
                equipLabel[i].text = "Equiped";
            }
            else
            {
                equipLabel[i].text = "Equip";
            }
            bulletCount[i].text = "" + GameData.gunsBulletsClip[gunIndex] + "/X";
            // Stats are scaled by 20 and truncated for display, e.g. 0.5 shows 10.
            dmgsLabel[i].text = "" + (int)(GameData.DMGS[gunIndex] * 20);
            fratesLabel[i].text = "" + (int)(GameData.FRATES[gunIndex] * 20);
        }
        #endregion
    }

    public void ShowWeapon()
    {

    }

    public void ResponseWeaponsBtn(string btnname)
    {
        #region
        // Paging wraps: Next on the last page goes to page 0, and Pre on page 0 goes to the last
        // page.
        if ("W_Next".Equals(btnname))
        {
            curPage += 1;
            if (curPage >= pageCount)
            {
                curPage = 0;
            }
            ShowWeapons();
            return;
        }
        
        if ("W_Pre".Equals(btnname))
        {
            curPage -= 1;
            if (curPage <= -1)
            {
                curPage = pageCount - 1;
            }
            ShowWeapons();
            return;
        }
        #endregion
        #region
        if (btnname.StartsWith("Equip"))
        {
            // Equip3 on page 1 targets gun (3 - 1) + 4 = 6; a locked gun is not equipped, but the
            // page is still redrawn. Guns 4 and 1 are saved as the Awp choice and any other as the
            // JiQiang choice, which PlayLineFire's switch cycle reads.
            int curEquipIndex = int.Parse(btnname.Replace("Equip", ""));
            curSelectedGun = (curEquipIndex - 1) + curPage * countInPage;
            if (GameData.gunBActivate[curSelectedGun])
            {
                GameData.curSelectedGun = curSelectedGun;
                if (GameData.curSelectedGun == 4 || GameData.curSelectedGun == 1)
                {
                    GameData.saveCurSelectedAwp(GameData.curSelectedGun);
                }
                else
                {
                    GameData.saveCurSelectedJiQiang(GameData.curSelectedGun);
                }
            }
            ShowWeapons();
            return;
        }
        if (btnname.StartsWith("BuyBullet"))
        {
            int cgi = int.Parse(btnname.Replace("BuyBullet", ""));
            curSelectedGun = (cgi - 1) + curPage * countInPage;
            // A nonzero ClickBuy result is added to the gun's stored clip count; zero leaves
            // labels as they were.
            int reB = GameData.ClickBuy(10, GameData.gunsBulletsPrice[curSelectedGun]);
            if (reB != 0)
            {
                GameData.saveGunBulletsClip(curSelectedGun, GameData.gunsBulletsClip[curSelectedGun] + reB);
                bulletCount[cgi - 1].text = "" + GameData.gunsBulletsClip[curSelectedGun] + "/X";
                this.coins.text = "" + GameData.coinCount;
                ShowWeapons();
            }
            return;
        }
        if (btnname.StartsWith("UnlockBtn"))
        {
            int unlockgi = int.Parse(btnname.Replace("UnlockBtn", ""));
            curSelectedGun = (unlockgi - 1) + curPage * countInPage;
            // A nonzero Buy result unlocks the gun and equips it at once, using the same
            // Awp/JiQiang split as Equip.
            int isBOK = GameData.Buy("1", GameData.gunsPrice[curSelectedGun]);
            if (isBOK != 0)
            {
                GameData.saveGunBActivate(curSelectedGun,true);
                coins.text = "" + GameData.coinCount;
                GameData.curSelectedGun = curSelectedGun;
                if (GameData.curSelectedGun == 4 || GameData.curSelectedGun == 1)
                {
                    GameData.saveCurSelectedAwp(GameData.curSelectedGun);
                }
                else
                {
                    GameData.saveCurSelectedJiQiang(GameData.curSelectedGun);
                }
                ShowWeapons();
            }
            return;
        }
        #endregion
    }

    public void updateStoreData()
    {
        coins.text = "" + GameData.coinCount;
    }
}
