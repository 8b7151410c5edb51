/*
 * Exercises weapon, zombie, gangster, menu and ambient sound triggers, plus touch input, GUI
 * scaling and ad callbacks. Each test sends text commands through Do and checks the "[sound]",
 * "[log]" and "[android]" lines read back with Output. The tests treat each Output call as
 * returning the lines written since the previous call, so a bare Output() before an action
 * discards older lines. Timing is checked by stepping the game with "wait" commands. Sounds turns
 * those steps into "clip@seconds" strings at 0.02-second resolution, so a whole delay sequence
 * compares as one string.
 */
using UnityEngine;
using Xunit;

public class SoundInputTests : GameTest
{
	/// <summary>
	/// Clip prefix for each weapon slot, indexed like the WeaponN object names. guns[i] is checked
	/// against WeaponI's shoot clip, so the order must match the slot numbers passed to
	/// switchWeapon.
	/// </summary>
	static readonly string[] guns = {
		"mp7", "awp1", "ak47", "ppsh41", "awp2", "kriss", "m16a2", "xcr", "hk417", "saiga12k", "fnfal", "k1a1", "m1911a1", "mp5" };

	static int Count (string s, string part)
	{
		// Counts non-overlapping occurrences. Splitting "a x a" on "a" gives three pieces, so the
		// result is 2; an empty s gives one piece and so 0.
		return s.Split(part).Length - 1;
	}

	// what OBJ plays (clips containing filter) from `send OBJ method` on, for the given seconds: "clip@seconds ..."
	string Sounds (string obj, string method, string filter, float seconds)
	{
		// Drains earlier output so only lines caused by the send below are matched.
		Output();
		Do("send " + obj + " " + method);
		string s = "";
		// Samples every 0.02 s while k*0.02 < seconds, which is roughly 150 samples for 3 seconds.
		// The first pass (k = 0) reads what the send produced at once, before any wait.
		for (int k = 0; k * 0.02f < seconds; k++)
		{
			if (k > 0)
			{
				Do("wait 0.02");
			}
			foreach (string line in Output().Split('\n'))
			{
				string p = "[sound] " + obj + " plays ";
				if (line.StartsWith(p) && line.Contains(filter))
				{
					// Each match becomes clip@time with the time formatted "0.##". A clip first
					// seen after 80 steps reads "@1.6"; one seen immediately reads "@0".
					s += " " + line.Substring(p.Length).Trim() + "@" + (k * 0.02f).ToString("0.##");
				}
			}
		}
		return s.Trim();
	}

	GUITexture Gui (string name)
	{
		return Obj(name).GetComponent<GUITexture>();
	}

	static void Drag ()
	{
		Do("touch 700 400 Began", "wait 0.02", "touch 760 380 Moved", "wait 0.02", "touch 760 380 Ended", "wait 0.02");
	}

	[Fact]
	public void GunsShootAndAreSilentWithSoundOff ()
	{
		for (int i = 0; i < guns.Length; i++)
		{
			Obj("Weapon" + i).SetActive(true);
			Output();
			Do("send Weapon" + i + " ShootSound");
			Assert.Contains("[sound] Weapon" + i + " plays " + guns[i] + "_shoot", Output());
		}
		// Lets delayed follow-ups from the first loop finish before they could leak into the
		// silent check. For example, awp1's shoot schedules bolt sounds at 0.6 and 1.4 s.
		Do("wait 3");
		GameData.isSound = false;
		Output();
		for (int i = 0; i < guns.Length; i++)
		{
			// With GameData.isSound false, none of the three triggers, nor any follow-up within
			// the next 3 seconds, may produce a Weapon sound line.
			Do("send Weapon" + i + " ShootSound", "send Weapon" + i + " ClipSound", "send Weapon" + i + " BoltpullSound");
		}
		Do("wait 3");
		Assert.DoesNotContain("[sound] Weapon", Output());
	}

	[Fact]
	public void GunReloadAndBoltSequencesKeepTheirDelays ()
	{
		// Each case reads "slot method clip@seconds ...". The test rebuilds the same string from
		// the slot, the method and the recorded sounds, so any change in clip name, order or delay
		// shows up as a string mismatch.
		string[] cases = {
			"2 ClipSound ak47_clipout@0 ak47_clipin@1.6",
			"0 ClipSound mp7_clipout@0 mp7_clipin@1 mp7_boltpull@1.5",
			"8 ClipSound hk417_clipout@0.1 hk417_clipin@0.9 hk417_boltpull@1.4",
			"5 ClipSound kriss_clipout@0.1 kriss_clipin@1.1 kriss_boltpull@2.1",
			"12 ClipSound m1911a1_clipout@0.3 m1911a1_clipin@0.5 m1911a1_boltpull@1.3",
			"3 ClipSound ppsh41_clipout@0.1 ppsh41_clipin@1.6 ppsh41_boltpull@2.3",
			"3 BoltpullSound ppsh41_boltpull@0.5",
			"11 BoltpullSound k1a1_initboltpull@0 k1a1_boltpull@0.8",
			"1 ClipSound awp1_clipout@0 awp1_clipin@1 awp1_boltpullback@1.8 awp1_boltpullforward@2.6",
			"1 ShootSound awp1_shoot@0 awp1_boltpullback@0.6 awp1_boltpullforward@1.4",
			"4 ClipSound awp2_clipout@0 awp2_clipin@1.4 awp2_boltpull@2.2",
			"4 ShootSound awp2_shoot@0 awp2_boltpull@0.6" };
		foreach (string c in cases)
		{
			// A split count of 3 keeps the whole expected sound list in w[2]. Only w[0] and w[1]
			// are used to rebuild the string.
			string[] w = c.Split(' ', 3);
			GameSniper.gameSniperScript.switchWeapon(int.Parse(w[0]));
			Assert.Equal(c, w[0] + " " + w[1] + " " + Sounds("Weapon" + w[0], w[1], "", 3f));
		}
	}

	[Fact]
	public void GangsterGunAndZombieSounds ()
	{
		StartRound();
		Do("wait 0.1");
		Assert.Contains("[sound] Zombie(Clone) plays zombie_roar", Output());
		// Each step is "method expected-clip"; a trailing space leaves w[1] empty, meaning the
		// send must produce no sound line at all. A second ZombieAttackSound or ZombieHitSound
		// right after the first is silent, while ZombieDieSound plays both times.
		string[] steps = { "ZombieRunSound ", "ZombieAttackSound zombie_attack", "ZombieAttackSound ",
			"ZombieHitSound zombie_hit", "ZombieHitSound ", "ZombieDieSound zombie_die", "ZombieDieSound zombie_die" };
		foreach (string step in steps)
		{
			string[] w = step.Split(' ');
			Do("send Zombie(Clone) " + w[0]);
			string o = Output();
			// The step text is the failure message, so a failing assertion names the step.
			Assert.True(w[1] == "" ? !o.Contains("[sound]") : o.Contains("[sound] Zombie(Clone) plays " + w[1]), step);
		}
		Do("send Gangster(Clone) M4a1ShootSound");
		Assert.Contains("[sound] Gangster(Clone) plays m4a1_shoot", Output());
		// The "clip" filter keeps only the clipout and clipin lines of the gangster reload,
		// expected at 0.5 s and 1.8 s.
		Assert.Equal("m4a1_clipout@0.5 m4a1_clipin@1.8", Sounds("Gangster(Clone)", "M4a1ClipSound", "clip", 2.5f));
	}

	[Fact]
	public void GameSoundEffectsAndAmbientLoopInPlay ()
	{
		Output();
		// PlayGDie and dryFire are each sent twice back to back to check that an immediate repeat
		// plays only once.
		Do("send GameSound buttonClick", "send GameSound DrinkMedkitSound", "send GameSound MoneyTakeSound", "send GameSound SwitchShotSound",
			"send GameSound PlayGDie", "send GameSound PlayGDie", "send GameSound dryFire", "send GameSound dryFire");
		string o = Output();
		foreach (string clip in new[] { "button_click", "drink_medkit", "money_take", "switch_weapon" })
		{
			Assert.Contains("[sound] GameSound plays " + clip, o);
		}
		Assert.Equal(1, Count(o, "GameSound plays gangster_die"));
		Assert.Contains("[log] PlayGDie", o);
		Assert.Equal(1, Count(o, "GameSound plays dry_fire"));
		// After 0.4 s dryFire plays again, so its repeat suppression lasts no longer than that.
		Do("wait 0.4", "send GameSound dryFire", "wait 1");
		o = Output();
		Assert.Contains("GameSound plays dry_fire", o);
		// The ambience loop stays silent outside a round and starts within 0.1 s of StartRound. It
		// is not reported again in the next second, stays silent after BackBtn returns to the
		// menu, and starts again with the next round.
		Assert.DoesNotContain("battle_ambience", o);
		StartRound();
		Do("wait 0.1");
		Assert.Contains("[sound] GameSound plays battle_ambience", Output());
		Do("wait 1");
		Assert.DoesNotContain("battle_ambience", Output());
		Do("send HUD ResponsePlayBtn BackBtn", "wait 1");
		Assert.DoesNotContain("battle_ambience", Output());
		StartRound();
		Do("wait 0.1");
		Assert.Contains("battle_ambience", Output());
	}

	[Fact]
	public void GameSound2MusicRadioResultsHitsAndFootsteps ()
	{
		// menu_music is expected at test start, before any command is sent.
		Assert.Contains("[sound] GameSound2 plays menu_music", Output());
		Do("send GameSound2 PlayRadio", "wait 1");
		// PlayRadio is silent outside a round.
		Assert.DoesNotContain("[sound]", Output());
		Do("send GameSound2 PlayWin", "send GameSound2 PlayFail", "send GameSound2 PlayHit", "send GameSound2 PlayHit", "send GameSound2 PlayNiceSound");
		string o = Output();
		Assert.Contains("GameSound2 plays round_win", o);
		Assert.Contains("GameSound2 plays round_fail", o);
		Assert.Equal(1, Count(o, "GameSound2 plays bullet_hit"));
		Assert.Contains("GameSound2 plays nice_shot", o);
		string steps = "";
		// Each pass sends footStep twice and then waits 0.4 s, and only one footstep line may
		// appear. The character 14 places after the start of "plays footstep" is the step number.
		// The numbers rise from 1 to 4 and fall back, giving 12343212 over eight passes.
		for (int i = 0; i < 8; i++)
		{
			Do("send GameSound2 footStep", "send GameSound2 footStep", "wait 0.4");
			o = Output();
			Assert.Equal(1, Count(o, "GameSound2 plays footstep"));
			steps += o[o.IndexOf("plays footstep") + 14];
		}
		Assert.Equal("12343212", steps);
		StartRound();
		Do("wait 0.1", "send GameSound2 PlayRadio");
		o = Output();
		// Inside a round the menu music is not replayed, and PlayRadio plays radio_chatter.
		Assert.DoesNotContain("menu_music", o);
		Assert.Contains("GameSound2 plays radio_chatter", o);
		Do("send HUD ResponsePlayBtn BackBtn", "wait 0.1");
		Assert.Contains("GameSound2 plays menu_music", Output());
		// Turning sound off and back on must start the menu music again.
		GameData.isSound = false;
		Do("wait 0.1");
		GameData.isSound = true;
		Do("wait 0.1");
		Assert.Contains("GameSound2 plays menu_music", Output());
	}

	[Fact]
	public void JoystickFollowsTheFingerAndDragTurnsTheViewInPlay ()
	{
		// A touch at (150,150) with a trailing 1 shows both joystick textures centred on the
		// finger. The background's centre x and the thumb's centre y both equal 150.
		Do("touch 150 150 Began 1", "wait 0.02");
		Rect bg = Gui("JoystickBg").pixelInset, thumb = Gui("Joystick").pixelInset;
		Assert.True(Obj("JoystickBg").activeSelf && Obj("Joystick").activeSelf);
		Assert.Equal(150f, bg.x + bg.width / 2, 3);
		Assert.Equal(150f, thumb.y + thumb.height / 2, 3);
		// The thumb is moved to the origin before release, so the check after Ended covers two
		// things: both objects hidden, and the thumb back at its earlier x.
		Gui("Joystick").pixelInset = new Rect(0, 0, thumb.width, thumb.height);
		Do("touch 150 150 Ended 1", "wait 0.02");
		Assert.False(Obj("JoystickBg").activeSelf || Obj("Joystick").activeSelf);
		Assert.Equal(thumb.x, Gui("Joystick").pixelInset.x);
		Do("touch 200 100 Began 1", "wait 0.02");
		Assert.True(Obj("JoystickBg").activeSelf && Obj("Joystick").activeSelf);
		// A new touch at x = 200 re-centres the thumb there, so its left inset plus half its width
		// equals 200.
		Assert.Equal(200f, Gui("Joystick").pixelInset.x + thumb.width / 2, 3);
		Do("touch 200 100 Ended 1", "wait 0.02");

		Quaternion yaw = GameSniper.player.rotation, pitch = GameSniper.playerController.rotation;
		// Outside a round the drag must leave both yaw and pitch unchanged.
		Drag();
		Assert.Equal(yaw, GameSniper.player.rotation);
		Assert.Equal(pitch, GameSniper.playerController.rotation);
		StartRound();
		float y = GameSniper.player.eulerAngles.y, x = GameSniper.playerController.eulerAngles.x;
		// Expected degrees per pixel is (800 / screen width) * fov * 0.0167 * sensitivity. Drag
		// goes from (700,400) to (760,380), a 60-pixel and 20-pixel move, so yaw should grow by
		// 60*s and pitch by 20*s.
		float s = 800f / Screen.width * Camera.mainCamera.fov * 0.0167f * GameData.sensitivityValue;
		Drag();
		Assert.Equal(y + 60 * s, GameSniper.player.eulerAngles.y, 2);
		Assert.Equal(x + 20 * s, GameSniper.playerController.eulerAngles.x, 2);

		// FingerMoveDisable stops the turn until the drag ends; so does a drag begun on the joystick side
		yaw = GameSniper.player.rotation;
		Do("send FingerEvent FingerMoveDisable");
		Drag();
		// This drag starts at x = 400. Neither it nor the Drag after FingerMoveDisable may turn
		// the player, while the next Drag, begun after both have ended, turns it again.
		Do("touch 400 400 Began", "wait 0.02", "touch 700 400 Moved", "wait 0.02", "touch 700 400 Ended", "wait 0.02");
		Assert.Equal(yaw, GameSniper.player.rotation);
		Drag();
		Assert.NotEqual(yaw, GameSniper.player.rotation);
	}

	[Fact]
	public void AdjustGuiScalesGuiTexturesAndHideGuiHidesTheHint ()
	{
		// The screen width must differ from 800 so that scaling is actually exercised. Insets are
		// expected at the 800x480 reference values times xs and ys, with the background's height
		// scaled by xs like its width, so it stays square.
		Assert.NotEqual(800, Screen.width);
		float xs = Screen.width / 800f, ys = Screen.height / 480f;
		Rect r = Gui("JoystickBg").pixelInset;
		Assert.Equal(new Rect(40 * xs, 40 * ys, 128 * xs, 128 * xs), r);
		Assert.Equal(64 * xs, Gui("Joystick").pixelInset.width);
		Assert.False(Obj("HintGui").activeSelf);
	}

	[Fact]
	public void TapjoyAdsReceivesTheSdkCallbacks ()
	{
		Output();
		Do("send TapjoyAds HandleAwardTapPointsFailed", "send TapjoyAds HandleGetFullScreenAdFailed", "send TapjoyAds HandleTapjoyConnectSuccess");
		string o = Output();
		Assert.Contains("[log] C#: HandleAwardTapPointsFailed", o);
		Assert.Contains("[log] C#: HandleGetFullScreenAdFailed", o);
		// Exactly two "[" characters means each failure callback logs one line and
		// HandleTapjoyConnectSuccess writes nothing.
		Assert.Equal(2, Count(o, "["));
		TapjoyAds ads = Obj("TapjoyAds").GetComponent<TapjoyAds>();
		// ContentDidAppear is called directly on the component with an "offerwall" event, and the
		// logged line must name that event.
		ads.ContentDidAppear(new TapjoyEvent("offerwall", ads));
		Assert.Contains("[log] C#: ContentDidAppear for event: offerwall", Output());
	}
}
