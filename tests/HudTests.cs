/*
 * Checks the play HUD: each button is tapped by sending its name to the HUD's ResponsePlayBtn,
 * then game time is advanced with "wait" and the results read from GameData and Player statics,
 * label text, slider values, sprite colours and printed sound and ad lines. Values put into
 * GameData before StartRound show what the HUD reads at the round's start; values set after it
 * show what a button or the next frames do with them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
	static void Btn (string b)
	{
		Do("send HUD ResponsePlayBtn " + b);
	}

	static float PlayerY ()
	{
		return Obj("_Player").transform.position.y;
	}

	static float Slider (string name)
	{
		return Obj(name).GetComponent<UISlider>().sliderValue;
	}

	/// <summary>
	/// The tint is how the blinking icon is seen.
	/// </summary>
	static Color Color (string name)
	{
		return Obj(name).GetComponent<UISlicedSprite>().color;
	}

	[Fact]
	public void RoundStartFillsHudAndEmptyCountBlinks ()
	{
		// GunClip reads bullets/spare of gun 1, "3/7"; GrenadeCount reads one more than
		// gunsBulletsClip[8]: 2 gives "3", and 4 later gives "5".
		GameData.gunBullets[1] = 3;
		GameData.gunsBulletsClip[1] = 7;
		GameData.gunsBulletsClip[8] = 2;
		GameData.medicalCount = 4;
		GameData.coinCount = 777;
		StartRound();
		Assert.Equal("3/7", Label("GunClip"));
		Assert.Equal("4", Label("MedicalCount"));
		Assert.Equal("777", Label("CoinsCount"));
		Assert.Equal(1f, Slider("BloodBar"));
		Assert.Equal("3", Label("GrenadeCount"));
		Assert.Equal("6/6", Label("KillCount"));
		Assert.Equal("L:1", Label("LevelLabel"));
		Assert.Equal("WB_awp_2", Obj("WeaponIcon").GetComponent<UISprite>().spriteName);
		// With no medkits the icon blinks: eight samples 0.3 s apart must see red and white, while
		// the clip icon, with 7 spare, stays white; one medkit restores white within 0.1 s.
		GameData.medicalCount = 0;
		HashSet<Color> seen = new HashSet<Color>();
		for (int i = 0; i < 8; i++)
		{
			Do("wait 0.3");
			seen.Add(Color("MedicalIcon"));
			Assert.Equal(UnityEngine.Color.white, Color("ClipIcon"));
		}
		Assert.Contains(UnityEngine.Color.red, seen);
		Assert.Contains(UnityEngine.Color.white, seen);
		GameData.medicalCount = 1;
		Do("wait 0.1");
		Assert.Equal(UnityEngine.Color.white, Color("MedicalIcon"));
	}

	[Fact]
	public void ReloadJumpAndSight ()
	{
		StartRound();
		// Reload from 0 bullets loads 5 with 4 spare left; with both at 0 only dry_fire plays.
		GameData.gunBullets[1] = 0;
		Output();
		Btn("ReloadBtn");
		Do("wait 0.1");
		Assert.Equal(5, GameData.gunBullets[1]);
		Assert.Equal(4, GameData.gunsBulletsClip[1]);
		Assert.Equal("5/4", Label("GunClip"));
		Assert.Contains("[sound] Weapon1 plays awp1_clipout", Output());
		GameData.gunBullets[1] = 0;
		GameData.gunsBulletsClip[1] = 0;
		Btn("ReloadBtn");
		Do("wait 0.1");
		Assert.Equal(0, GameData.gunBullets[1]);
		Assert.Equal("0/0", Label("GunClip"));
		string o = Output();
		Assert.Contains("[sound] GameSound plays dry_fire", o);
		Assert.DoesNotContain("clipout", o);

		// A jump rises over 0.5 in 0.3 s and is back at the start height by 0.8 s.
		float y = PlayerY();
		Btn("JumpBtn");
		Do("wait 0.3");
		Assert.True(PlayerY() > y + 0.5f);
		Do("wait 0.5");
		Assert.Equal(y, PlayerY(), 3);

		// The first tap shows the zoom slider and hides the switch button; the second undoes both.
		Btn("SlightBtn");
		Do("wait 0.1");
		Assert.True(Player.bSight);
		Assert.True(Obj("ZoomSlider").activeInHierarchy);
		Assert.False(Obj("SwitchBtn").activeInHierarchy);
		Btn("SlightBtn");
		Do("wait 0.1");
		Assert.False(Player.bSight);
		Assert.False(Obj("ZoomSlider").activeInHierarchy);
		Assert.True(Obj("SwitchBtn").activeInHierarchy);
	}

	[Fact]
	public void ZoomSliderSetsCameraFovInSight ()
	{
		StartRound();
		Btn("SlightBtn");
		// Slider 0.2 gives a 27.4 field of view in GameData and on the camera; 0.22 leaves 27.4,
		// and leaving sight restores 60.
		Do("wait 0.1", "send ZoomSlider Set 0.2", "wait 0.1");
		Assert.Equal(27.4f, GameData.fov, 3);
		Assert.Equal(27.4f, Camera.mainCamera.fov, 3);
		Do("send ZoomSlider Set 0.22", "wait 0.1");
		Assert.Equal(27.4f, GameData.fov, 3);
		Btn("SlightBtn");
		Do("wait 0.1");
		Assert.Equal(60f, Camera.mainCamera.fov, 3);
	}

	[Fact]
	public void ShootBtnSquatsHideBtnStandsUp ()
	{
		StartRound();
		Player p = Obj("_Player").GetComponent<Player>();
		// Squatting lowers the player 0.8 and swaps the Shoot and Hide buttons; HideBtn restores
		// both.
		float y = PlayerY();
		Btn("ShootBtn");
		Do("wait 0.1");
		Assert.True(p.bSquat);
		Assert.Equal(y - 0.8f, PlayerY(), 3);
		Assert.True(Obj("HideBtn").activeInHierarchy);
		Assert.False(Obj("ShootBtn").activeInHierarchy);
		Btn("HideBtn");
		Do("wait 0.1");
		Assert.False(p.bSquat);
		Assert.Equal(y, PlayerY(), 3);
		Assert.False(Obj("HideBtn").activeInHierarchy);
		Assert.True(Obj("ShootBtn").activeInHierarchy);
	}

	[Fact]
	public void SwitchBtnCyclesSniperNineGrenadesMachineGun ()
	{
		// Set before the round, so the 3 in the cycle is this selection; the 1.1 s waits clear the
		// one-second switch lockout.
		GameData.curSelectedJiQiang = 3;
		StartRound();
		Do("wait 1.1");
		Output();
		int[] cycle = { 9, 8, 3, 1 };
		string[] sprites = { "WX_Saiga12K_2", "WX_HK417_2", "WX_PPSh41_2", "WB_awp_2" };
		for (int i = 0; i < cycle.Length; i++)
		{
			Btn("SwitchBtn");
			Assert.Equal(cycle[i], GameData.curSelectedGun);
			Assert.Equal(sprites[i], Obj("WeaponIcon").GetComponent<UISprite>().spriteName);
			Assert.True(Obj("Weapon" + cycle[i]).activeInHierarchy);
			Assert.Contains("plays switch_weapon", Output());
			Do("wait 1.1");
		}
		Assert.False(Obj("Weapon9").activeInHierarchy);
	}

	[Fact]
	public void SwitchIgnoredWithinASecondAndAfterGameOver ()
	{
		// A tap at the start is ignored; at 1.1 s it goes to 9; 0.5 s later it is ignored; 1.1 s
		// after the last switch it goes to 8; after death no tap switches.
		StartRound();
		Btn("SwitchBtn");
		Assert.Equal(1, GameData.curSelectedGun);
		Do("wait 1.1");
		Btn("SwitchBtn");
		Assert.Equal(9, GameData.curSelectedGun);
		Do("wait 0.5");
		Btn("SwitchBtn");
		Assert.Equal(9, GameData.curSelectedGun);
		Do("wait 0.6");
		Btn("SwitchBtn");
		Assert.Equal(8, GameData.curSelectedGun);
		Do("send _Player ApplyDamage 150", "wait 1.1");
		Btn("SwitchBtn");
		Assert.Equal(8, GameData.curSelectedGun);
	}

	[Fact]
	public void ClipMedicalAndGrenadeButtonsBuyAndUse ()
	{
		StartRound();
		GameData.coinCount = 1000;
		// A clip costs 150: 1000 becomes 850 and the spare 10; with 100 coins nothing changes.
		Btn("ClipBtn");
		Assert.Equal(850, GameData.coinCount);
		Assert.Equal(10, GameData.gunsBulletsClip[1]);
		Assert.Equal("5/10", Label("GunClip"));
		Assert.Equal("850", Label("CoinsCount"));
		GameData.coinCount = 100;
		Btn("ClipBtn");
		Assert.Equal(10, GameData.gunsBulletsClip[1]);
		Assert.Equal(100, GameData.coinCount);

		// A medkit heals 40, 50 to 90, uses one kit and sets the bar to life/100.
		Player.lifeValue = 50;
		Output();
		Btn("MedicalBtn");
		Assert.Equal(90f, Player.lifeValue);
		Assert.Equal(2, GameData.medicalCount);
		Assert.Equal("2", Label("MedicalCount"));
		Assert.Equal(0.9f, Slider("BloodBar"), 3);
		Assert.Contains("plays drink_medkit", Output());

		// With no kits and 1000 coins a tap buys 5 for 500 without using one.
		GameData.coinCount = 1000;
		GameData.medicalCount = 0;
		Btn("MedicalBtn");
		Assert.Equal(5, GameData.medicalCount);
		Assert.Equal(500, GameData.coinCount);
		Assert.Equal(90f, Player.lifeValue);

		// The grenade button selects gun 8; two taps leave 3, then 4, and together cost 100 coins.
		Btn("GenageBtn");
		Assert.Equal(8, GameData.curSelectedGun);
		Assert.True(Obj("Weapon8").activeInHierarchy);
		Assert.Equal(3, GameData.gunsBulletsClip[8]);
		Btn("GenageBtn");
		Assert.Equal(4, GameData.gunsBulletsClip[8]);
		Assert.Equal(400, GameData.coinCount);
		Assert.Equal("5", Label("GrenadeCount"));
	}

	[Fact]
	public void MedkitCapsLifeAt100AndIsNotUsedAt100 ()
	{
		StartRound();
		// Healing caps at 100; at 100 a tap uses no kit and plays no sound.
		Player.lifeValue = 80;
		Btn("MedicalBtn");
		Assert.Equal(100f, Player.lifeValue);
		Assert.Equal(2, GameData.medicalCount);
		Output();
		Btn("MedicalBtn");
		Assert.Equal(100f, Player.lifeValue);
		Assert.Equal(2, GameData.medicalCount);
		Assert.DoesNotContain("drink_medkit", Output());
	}

	[Fact]
	public void BackBtnInPlayLeavesForTheStore ()
	{
		StartRound();
		// Leaving prints both ad lines, saves gun 1's bullets, removes every enemy, alive or dead,
		// and opens the store on the panel gameState names.
		Do("wait 0.1");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Gangsters"));
		GameData.gunBullets[1] = 2;
		Output();
		Btn("BackBtn");
		Do("wait 0.1");
		string o = Output();
		Assert.Contains("[ads] interstitial ads would show", o);
		Assert.Contains("[ads] AdMob banner would show", o);
		Assert.Equal(2, PlayerPrefs.GetInt("gunBullets1"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Gangsters"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("GangstersDeath"));
		Assert.False(Obj("Play").activeInHierarchy);
		Assert.True(Obj("StorePanel").activeInHierarchy);
		Assert.True(GameData.gameState == GameState.GAMEMAP ? Obj("MapPanel").activeInHierarchy
			: GameData.gameState == GameState.GAMESWITCHWEAPONS && Obj("WeaponPanel").activeInHierarchy);
	}

	[Fact]
	public void TimeLimitCountsDownAndLosesHintHidesAfter10s ()
	{
		StartRound();
		// A huge life keeps enemies from ending the round, so only the clock does; 114 to 116
		// after 5 s allows for frame steps.
		Player.lifeValue = 1e6f;
		Assert.Equal("120", Label("LimitTime"));
		// The hint shows on the first play (descCount 1), is up at 5 s and gone by 11 s.
		Assert.True(Obj("Hint").activeInHierarchy);
		Assert.Equal(1, GameData.descCount);
		Do("wait 5");
		int left = int.Parse(Label("LimitTime"));
		Assert.InRange(left, 114, 116);
		Assert.True(Obj("Hint").activeInHierarchy);
		Do("wait 6");
		Assert.False(Obj("Hint").activeInHierarchy);
		Assert.False(Player.bGameOver);
		Output();
		// At most 240 half-second steps; the round must fail near 120 s with the clock at 0.
		for (int i = 0; i < 240 && !Player.bGameOver; i++)
		{
			Do("wait 0.5");
		}
		Assert.InRange(Time.time, 119f, 121.5f);
		Assert.Equal("0", Label("LimitTime"));
		Assert.True(Obj("GameOver").activeInHierarchy);
		Assert.Equal("Mission Failed", Label("ResultLabel"));
		Assert.Contains("plays round_fail", Output());
	}

	[Fact]
	public void NoHintAfterThreePlays ()
	{
		// With descCount 4 no hint shows and the count stays.
		GameData.descCount = 4;
		StartRound();
		Assert.False(Obj("Hint").activeInHierarchy);
		Assert.Equal(4, GameData.descCount);
	}

	[Fact]
	public void PlayerShotDownLosesTheRound ()
	{
		StartRound();
		Output();
		// 30 damage leaves 70 and a 0.7 bar; 150 more stops at 0 and fails the round.
		Do("send _Player ApplyDamage 30");
		Assert.Equal(70f, Player.lifeValue);
		Assert.Equal(0.7f, Slider("BloodBar"), 3);
		Assert.False(Player.bGameOver);
		Do("send _Player ApplyDamage 150");
		Assert.Equal(0f, Player.lifeValue);
		Assert.True(Player.bGameOver);
		Assert.True(Obj("GameOver").activeInHierarchy);
		Assert.Equal("Mission Failed", Label("ResultLabel"));
		Assert.Contains("[sound] GameSound2 plays round_fail", Output());
	}
}
