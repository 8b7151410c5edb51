/*
 * Drives the store menu with "send Store ResponseStoreBtn ...", "send WeaponStore
 * ResponseWeaponsBtn ..." and "send Rate ..." commands. After each send it checks GameData state,
 * PlayerPrefs keys, panel visibility and label text. The tests expect a baseline of 1000 coins,
 * map 1 and gun 1 selected. Several tests set GameData fields directly before a send to build
 * their case. Each "job" test covers one store behaviour, and the extra header notes name the
 * index rules the tests pin down, such as which price a map or gun slot uses.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	static bool Active (string name)
	{
		// Uses activeInHierarchy, so an object counts as hidden when any parent panel is hidden.
		// The activeSelf checks elsewhere look only at the object's own flag.
		return Obj(name).activeInHierarchy;
	}

	// job 1
	[Fact]
	public void StoreButtonsShowTheirPanels ()
	{
		// Each store button sets its own gameState and leaves only its own panel visible.
		Do("send Store ResponseStoreBtn CoinsBtn");
		Assert.Equal(GameState.GAMESHOP, GameData.gameState);
		Assert.True(Active("ShopPanel") && Active("StorePanel") && Active("StoreCoins"));
		Assert.False(Active("MapPanel") || Active("SettingPanel") || Active("WeaponPanel") || Active("RankPanel"));
		Assert.Equal("1000", Label("StoreCoins"));
		Do("send Store ResponseStoreBtn SettingsBtn");
		Assert.Equal(GameState.GAMESETTING, GameData.gameState);
		Assert.True(Active("SettingPanel"));
		Assert.False(Active("ShopPanel"));
		Assert.Equal(0.47f, Obj("SensitivitySlider").GetComponent<UISlider>().sliderValue, 3);
		Do("send Store ResponseStoreBtn MapBtn");
		Assert.Equal(GameState.GAMEMAP, GameData.gameState);
		// At start only map 1 is unlocked and selected; maps 2 and 3 show their locks.
		Assert.True(Active("MapPanel") && Active("Map1Selected") && Active("Map2Lock") && Active("Map3Lock"));
		Assert.False(Active("SettingPanel") || Active("Map2Selected"));
		Do("send Store ResponseStoreBtn WeaponsBtn");
		Assert.Equal(GameState.GAMESWITCHWEAPONS, GameData.gameState);
		Assert.True(Active("WeaponPanel") && Active("StoreGun0"));
		Assert.False(Active("ShopPanel") || Active("SettingPanel") || Active("RankPanel"));
		// The rank labels read these arrays when the rank panel opens, with label N showing index
		// N-1. RankLevel2 shows level_DefaultMode_MAP[1] and RankCustom3 shows
		// custom_DefaultMode_MAP[2]; untouched entries show 1 and 0.
		GameData.level_DefaultMode_MAP[1] = 4;
		GameData.custom_DefaultMode_MAP[2] = 7;
		Do("send Store ResponseStoreBtn RankBtn");
		Assert.Equal(GameState.GAMERANK, GameData.gameState);
		Assert.True(Active("RankPanel"));
		Assert.False(Active("WeaponPanel"));
		Assert.Equal("1", Label("RankLevel1"));
		Assert.Equal("4", Label("RankLevel2"));
		Assert.Equal("0", Label("RankCustom1"));
		Assert.Equal("7", Label("RankCustom3"));
	}

	// job 2
	[Fact]
	public void SensitivitySliderSetsValueAndLabel ()
	{
		Do("send Store ResponseStoreBtn SettingsBtn", "send SensitivitySlider Set 0.4");
		// A slider value of 0.4 must give sensitivity 0.43. The label appends the float's default
		// string form to "Adjust Sensitivity:".
		Assert.Equal(0.43f, GameData.sensitivityValue, 4);
		Assert.Equal("Adjust Sensitivity:" + GameData.sensitivityValue, Label("SensitivityLabel"));
	}

	// job 3 + map price index (map 2: mapPrice[0], map 3: mapPrice[1]) + Buy refused
	[Fact]
	public void MapsSelectedBoughtOrRefused ()
	{
		// With 3000 coins, map 3 is refused: nothing is charged, it stays locked, curMap stays 1
		// and the map panel stays open.
		GameData.coinCount = 3000;
		Do("send Store ResponseStoreBtn MapBtn", "send Store ResponseStoreBtn Map3");
		Assert.Equal(3000, GameData.coinCount);
		Assert.False(GameData.mapBActivate[2]);
		Assert.Equal(1, GameData.curMap);
		Assert.True(Active("Map3Lock") && Active("MapPanel"));
		Assert.False(Active("LevelPanel"));
		// Map 2 costs 2000 (3000 to 1000). It then unlocks, persists mapBActivate1 = 1, becomes
		// curMap 2 and opens the level panel, so map N's unlock flag is index N-1.
		Do("send Store ResponseStoreBtn Map2");
		Assert.Equal(1000, GameData.coinCount);
		Assert.True(GameData.mapBActivate[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("mapBActivate1"));
		Assert.Equal(2, GameData.curMap);
		Assert.Equal("1000", Label("StoreCoins"));
		Assert.True(!Obj("Map2Lock").activeSelf && Obj("Map3Lock").activeSelf);
		Assert.True(Obj("Map2Selected").activeSelf && !Obj("Map1Selected").activeSelf);
		Assert.True(Active("LevelPanel"));
		Assert.False(Active("MapPanel"));
		// Choosing a map that is already owned costs nothing and goes straight to the level panel.
		Do("send Store ResponseStoreBtn MapBtn", "send Store ResponseStoreBtn Map1");
		Assert.Equal(1, GameData.curMap);
		Assert.Equal(1000, GameData.coinCount);
		Assert.True(Active("LevelPanel"));
	}

	// job 4
	[Fact]
	public void PlayStartsRoundOnlyFromMapPanel ()
	{
		// PlayBtn from settings shows the level panel but keeps GAMESETTING and spawns no map; the
		// round itself is started by StartRound.
		Do("send Store ResponseStoreBtn SettingsBtn", "send Store ResponseStoreBtn PlayBtn");
		Assert.True(Active("LevelPanel"));
		Assert.False(Active("SettingPanel"));
		Assert.Equal(GameState.GAMESETTING, GameData.gameState);
		Assert.Null(Obj("Map1(Clone)"));
		Output();
		StartRound();
		Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
		Assert.Equal(1, GameData.curMapPos);
		Assert.True(Active("Map1(Clone)"));
		Assert.True(Active("Play"));
		Assert.False(Active("StorePanel") || Active("LevelPanel"));
		Assert.Equal(100, Player.lifeValue);
		Assert.Equal("1000", Label("CoinsCount"));
		Assert.Equal("6/6", Label("KillCount"));
		// Entering play must also hide the banner through the Android SDK call.
		Assert.Contains("[android] com.gamemenu.engine.SDK.onHideBanner", Output());
		// a second round on map 2: the old map gone, the enemies on the new map's points
		GameData.mapBActivate[1] = true;
		Do("wait 0.1", "send HUD ResponsePlayBtn BackBtn", "send Store ResponseStoreBtn MapBtn", "send Store ResponseStoreBtn Map2", "send Store ResponseStoreBtn PlayBtn", "wait 0.1");
		Assert.Null(Obj("Map1(Clone)"));
		Assert.All(GangsterCS.gangsterPoints, p => Assert.Equal("GangstersPoint2", p.tag));
	}

	// job 5
	[Fact]
	public void BackToMenuAndMoreButtons ()
	{
		Do("send Store ResponseStoreBtn MapBtn");
		Output();
		// BackBtn from the map panel returns to GAMEMENU, hides the store and sends
		// onGameMenuHome.
		Do("send Store ResponseStoreBtn BackBtn");
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);
		Assert.False(Active("StorePanel"));
		Assert.True(Active("MenuPanel"));
		Assert.Contains("[android] com.gamemenu.engine.SDK.onGameMenuHome", Output());
		// Seven buttons are sent but six onShowMore calls are expected, so exactly one of them
		// does not trigger it.
		Do("send Store ResponseStoreBtn TaskBtn", "send Store ResponseStoreBtn SniperBtn", "send Store ResponseStoreBtn RankBtn",
			"send Store ResponseStoreBtn Rank", "send Store ResponseStoreBtn ACHV", "send Store ResponseStoreBtn LevelBtn2",
			"send Store ResponseStoreBtn CustomlBtn3");
		Assert.Equal(6, Output().Split("[android] com.gamemenu.engine.SDK.onShowMore").Length - 1);
	}

	// job 6
	[Fact]
	public void WeaponPagesShowLocksPricesAndStats ()
	{
		// Page 0 shows guns 0 to 3 in slots 1 to 4, and slot N's labels end in N. Slots 1 and 2
		// are unlocked; slot 3 shows its lock, a 3000 unlock price and no equip button.
		Do("send Store ResponseStoreBtn WeaponsBtn");
		Assert.True(Active("StoreGun0") && Active("StoreGun3"));
		Assert.False(Active("StoreGun4"));
		Assert.False(Active("Lock1") || Active("Lock2") || Active("UnlockPrice1"));
		Assert.True(Active("Lock3") && Active("UnlockPriceBg3") && !Active("Equip3"));
		// The bullet price label has two spaces between "x10" and the price, and the bullet count
		// reads "5/X".
		Assert.Equal("x10  200", Label("BulletPrice1"));
		Assert.Equal("3000", Label("UnlockPrice3"));
		Assert.Equal("90", Label("Dmg2"));
		Assert.Equal("96", Label("Frate4"));
		Assert.Equal("5/X", Label("BulletCount1"));
		// W_Next shows guns 4 to 7, with slot 1 locked at 8000. A second W_Next wraps back to page
		// 0 and W_Pre from there wraps to page 1, so there are exactly two pages.
		Do("send WeaponStore ResponseWeaponsBtn W_Next");
		Assert.True(Active("StoreGun4") && Active("StoreGun7"));
		Assert.False(Active("StoreGun0"));
		Assert.True(Active("Lock1") && Active("UnlockPrice1"));
		Assert.Equal("8000", Label("UnlockPrice1"));
		Assert.Equal("96", Label("Dmg1"));
		Assert.Equal("70", Label("Frate4"));
		Do("send WeaponStore ResponseWeaponsBtn W_Next");
		Assert.True(Active("StoreGun0"));
		Assert.False(Active("StoreGun4"));
		Do("send WeaponStore ResponseWeaponsBtn W_Pre");
		Assert.True(Active("StoreGun7"));
		Assert.False(Active("StoreGun3"));
	}

	// job 7 + slot -> gun index (curPage*4 + slot-1), sniper slot for guns 1 and 4
	[Fact]
	public void EquipPutsGunInItsSlot ()
	{
		// Gun index is curPage*4 + slot-1, so Equip4 on page 0 picks gun 3 and Equip1 on page 1
		// picks gun 4. Gun 3 goes to curSelectedJiQiang and gun 4 to curSelectedAwp, each saved
		// under a PlayerPrefs key of the same name, and each slot keeps its own selection.
		GameData.gunBActivate[3] = true;
		GameData.gunBActivate[4] = true;
		Do("send Store ResponseStoreBtn WeaponsBtn", "send WeaponStore ResponseWeaponsBtn Equip4");
		Assert.Equal(3, GameData.curSelectedGun);
		Assert.Equal(3, GameData.curSelectedJiQiang);
		Assert.Equal(1, GameData.curSelectedAwp);
		Assert.Equal(3, PlayerPrefs.GetInt("curSelectedJiQiang"));
		Assert.Equal("Equiped", Label("EquipLabel4"));
		// Only the equipped slot's label reads "Equiped"; the others read "Equip".
		Assert.Equal("Equip", Label("EquipLabel1"));
		Do("send WeaponStore ResponseWeaponsBtn W_Next", "send WeaponStore ResponseWeaponsBtn Equip1");
		Assert.Equal(4, GameData.curSelectedGun);
		Assert.Equal(4, GameData.curSelectedAwp);
		Assert.Equal(3, GameData.curSelectedJiQiang);
		Assert.Equal(4, PlayerPrefs.GetInt("curSelectedAwp"));
		Assert.Equal("Equiped", Label("EquipLabel1"));
		// Equip2 on page 1 is gun 5, which this test never unlocked, and both selections must stay
		// as they were.
		Do("send WeaponStore ResponseWeaponsBtn Equip2");
		Assert.Equal(4, GameData.curSelectedGun);
		Assert.Equal(3, GameData.curSelectedJiQiang);
	}

	// job 8 + ClickBuy refused
	[Fact]
	public void BuyBulletsWithCoinsOrRefused ()
	{
		// BuyBullet2 on page 0 is gun 1. 300 coins buy ten rounds, taking its clip from 5 to 15
		// and the coins to 0, saved under gunsBulletsClip1.
		GameData.coinCount = 300;
		Do("send Store ResponseStoreBtn WeaponsBtn", "send WeaponStore ResponseWeaponsBtn BuyBullet2");
		Assert.Equal(0, GameData.coinCount);
		Assert.Equal(15, GameData.gunsBulletsClip[1]);
		Assert.Equal(15, PlayerPrefs.GetInt("gunsBulletsClip1"));
		Assert.Equal("15/X", Label("BulletCount2"));
		Assert.Equal("0", Label("StoreCoins"));
		// W_Pre from page 0 wraps to page 1, so BuyBullet4 is gun 7, priced at 350. With 349 coins
		// the purchase is refused and nothing changes; with 350 it succeeds and only gun 7's clip
		// rises, while gun 3's stays 5.
		GameData.coinCount = 349;
		Do("send WeaponStore ResponseWeaponsBtn W_Pre", "send WeaponStore ResponseWeaponsBtn BuyBullet4");
		Assert.Equal(349, GameData.coinCount);
		Assert.Equal(5, GameData.gunsBulletsClip[7]);
		Assert.Equal("5/X", Label("BulletCount4"));
		GameData.coinCount = 350;
		Do("send WeaponStore ResponseWeaponsBtn BuyBullet4");
		Assert.Equal(0, GameData.coinCount);
		Assert.Equal(15, GameData.gunsBulletsClip[7]);
		Assert.Equal(5, GameData.gunsBulletsClip[3]);
	}

	// job 9 + Buy refused
	[Fact]
	public void UnlockGunWithCoinsOrRefused ()
	{
		// Gun 2 costs 3000, so with 1000 coins the purchase is refused and the gun stays locked.
		// At 3500 the unlock leaves 500, saves gunBActivate2, shows Equip3 and equips gun 2 at
		// once as both curSelectedGun and curSelectedJiQiang.
		Do("send Store ResponseStoreBtn WeaponsBtn", "send WeaponStore ResponseWeaponsBtn UnlockBtn3");
		Assert.Equal(1000, GameData.coinCount);
		Assert.False(GameData.gunBActivate[2]);
		Assert.True(Active("Lock3"));
		Assert.Equal(1, GameData.curSelectedGun);
		GameData.coinCount = 3500;
		Do("send WeaponStore ResponseWeaponsBtn UnlockBtn3");
		Assert.Equal(500, GameData.coinCount);
		Assert.True(GameData.gunBActivate[2]);
		Assert.Equal(1, PlayerPrefs.GetInt("gunBActivate2"));
		Assert.False(Active("Lock3"));
		Assert.True(Active("Equip3"));
		Assert.Equal("500", Label("StoreCoins"));
		Assert.Equal(2, GameData.curSelectedGun);
		Assert.Equal(2, GameData.curSelectedJiQiang);
		Assert.Equal("Equiped", Label("EquipLabel3"));
		// Unlocking gun 4 with 8000 coins leaves 0. Gun 4 becomes the sniper selection while the
		// other slot keeps gun 2.
		GameData.coinCount = 8000;
		Do("send WeaponStore ResponseWeaponsBtn W_Next", "send WeaponStore ResponseWeaponsBtn UnlockBtn1");
		Assert.Equal(0, GameData.coinCount);
		Assert.True(GameData.gunBActivate[4]);
		Assert.Equal(4, GameData.curSelectedAwp);
		Assert.Equal(2, GameData.curSelectedJiQiang);
	}

	// job 10
	[Fact]
	public void RateDialogShowsClosesAndRates ()
	{
		// The rate dialog is opened from the map panel. Rate only asks the Android side to open
		// the rating page, and Close must restore GAMEMAP, the state the dialog was opened from.
		Do("send Store ResponseStoreBtn MapBtn", "send Rate ShowRate");
		Assert.Equal(GameState.GAMERATE, GameData.gameState);
		Assert.True(Active("RatePanel"));
		Output();
		Do("send Rate RateBtnResponse Rate");
		Assert.Contains("[android] the store's rating page would open", Output());
		Do("send Rate RateBtnResponse Close");
		Assert.Equal(GameState.GAMEMAP, GameData.gameState);
		Assert.False(Active("RatePanel"));
	}
}
