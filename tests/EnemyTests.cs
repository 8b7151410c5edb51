/*
 * Checks enemy behaviour in a played round by driving the game through GameTest's command lines:
 * StartRound enters map 1, "wait" advances game time and "send" delivers a message to a named
 * object. The asserts read the game's statics (GameData, Player, GangsterCS), the enemy blood bar,
 * labels and the printed sound lines, which Output returns and then clears. Tests that need one
 * enemy alone kill the other with a headshot first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	/// <summary>
	/// Enemies still tagged Gangsters; a killed one is retagged GangstersDeath, as
	/// EnemyHitAndKilled asserts, so it drops out of this list.
	/// </summary>
	static GameObject[] Alive ()
	{
		return GameObject.FindGameObjectsWithTag("Gangsters");
	}

	static float Dist (GameObject a, GameObject b)
	{
		return Vector3.Distance(a.transform.position, b.transform.position);
	}

	/// <summary>
	/// Counts non-overlapping occurrences by splitting: "x ab ab" split on "ab" gives three pieces,
	/// so 2.
	/// </summary>
	static int Count (string s, string w)
	{
		return s.Split(w).Length - 1;
	}

	/// <summary>
	/// Read right after a hit: one body shot leaves 0.4, a kill 0.
	/// </summary>
	static float Blood ()
	{
		return Obj("EnemyBloodBar").GetComponent<UISlider>().sliderValue;
	}

	/// <summary>
	/// Sends a headshot and checks that it pays the body-kill reward times 1.3, cut to an int (body
	/// 15 gives 19). It returns the output printed since the last Output call, so the caller can
	/// check this kill's death sound.
	/// </summary>
	string Headshot (GameObject e, int body)
	{
		int coins = GameData.coinCount;
		e.SendMessage("ApplyDamage", true);
		int head = GameData.coinCount - coins;
		Assert.Equal((int)(1.3f * body), head);
		Assert.Equal("Headshot! +" + head + " coins", Label("KillMsg"));
		string s = Output();
		Assert.Contains("[sound] GameSound2 plays nice_shot", s);
		return s;
	}

	// 19: the gangster fights and shoots the player; after 30 shots it reloads (standing too: stand_reload) and shoots again
	[Fact]
	public void GangsterShootsPlayerAndReloads ()
	{
		StartRound();
		// The short wait lets the enemies appear; a headshot kills the zombie (as the Headshot
		// helper shows), and a hit sets the wave fighting, so the gangster is left alone and
		// Fighting.
		Do("wait 0.02", "send Zombie(Clone) ApplyDamage true");
		GangsterCS g = Obj("Gangster(Clone)").GetComponent<GangsterCS>();
		Assert.Equal(GangsterStateCS.Fighting, g.gState);
		// The 15 s bound makes a gangster that never reloads fail the next assert instead of
		// looping forever.
		while (g.gState != GangsterStateCS.Reload && Time.time < 15)
		{
			Do("wait 0.02");
		}
		// Output has not been cleared since the test began, so this counts every shot of the first
		// clip.
		Assert.Equal(30, Count(Output(), "[sound] Gangster(Clone) plays m4a1_shoot"));
		Assert.True(Player.lifeValue < 100);
		// The standing shoot pose makes the reload it picks the standing one.
		g.gFighting = FIGHTINGCS.shoot;
		Do("wait 2");
		Assert.Equal(RELOADCS.stand_reload, g.gReload);
		Assert.Equal(GangsterStateCS.Fighting, g.gState);
		Do("wait 1");
		string s = Output();
		// clipout must come before clipin; a missing clipout gives -1, outside the range, and a
		// shot after clipin shows firing resumed.
		int clipin = s.IndexOf("[sound] Gangster(Clone) plays m4a1_clipin");
		Assert.InRange(s.IndexOf("[sound] Gangster(Clone) plays m4a1_clipout"), 0, clipin);
		Assert.Contains("[sound] Gangster(Clone) plays m4a1_shoot", s.Substring(clipin));
	}

	// 19: the player squats behind the wall: the gangster goes to find him, comes near, sees him and shoots
	[Fact]
	public void GangsterFindsHiddenPlayer ()
	{
		StartRound();
		Do("wait 0.02", "send Zombie(Clone) ApplyDamage true");
		GameObject g = Obj("Gangster(Clone)"), p = Obj("_Player");
		// The player stands at x = -3 and the ShootBtn tap squats him there; the agent's
		// destination must then be his x and z, to 2 decimals.
		p.transform.position = new Vector3(-3, 0, 0);
		Do("send HUD ResponsePlayBtn ShootBtn", "wait 0.5");
		GangsterCS cs = g.GetComponent<GangsterCS>();
		Assert.Equal(GangsterStateCS.FindingPlayer, cs.gState);
		Vector3 dest = g.GetComponent<NavMeshAgent>().destination;
		Assert.Equal(-3f, dest.x, 2);
		Assert.Equal(0f, dest.z, 2);
		Assert.Equal(100f, Player.lifeValue);
		float d = Dist(g, p);
		Do("wait 4");
		// The gangster must close more than 4 m in 4 s, then see the player and hurt him.
		Assert.True(Dist(g, p) < d - 4);
		Assert.Equal(GangsterStateCS.Fighting, cs.gState);
		Assert.True(Player.lifeValue < 100);
	}

	// 20: the zombie walks on the ground to the squatting player and attacks only up close
	[Fact]
	public void ZombieWalksToPlayerAndAttacks ()
	{
		StartRound();
		// A headshot removes the gangster and the player squats, so the zombie alone comes from
		// more than 15 m.
		Do("wait 0.02", "send Gangster(Clone) ApplyDamage true", "send HUD ResponsePlayBtn ShootBtn");
		GameObject z = Obj("Zombie(Clone)"), p = Obj("_Player");
		Assert.True(Dist(z, p) > 15);
		// Farther than 2 m the zombie must not harm the player; the 15 s bound stops a zombie that
		// never arrives.
		while (Dist(z, p) > 2 && Time.time < 15)
		{
			Assert.Equal(100f, Player.lifeValue);
			Do("wait 0.1");
		}
		Assert.DoesNotContain("zombie_attack", Output());
		Do("wait 3");
		Assert.True(Dist(z, p) < 1.5f);
		Assert.Equal(0f, z.transform.position.y);
		Assert.Equal(ZombieState.Fighting, z.GetComponent<Zombie>().zState);
		Assert.True(Player.lifeValue < 100);
		Assert.Contains("[sound] Zombie(Clone) plays zombie_attack", Output());
	}

	// 21: a hit shows the blood left and plays the hit sound; a body kill pays coins, a headshot (zombie, gangster) 1.3x with "Headshot!";
	// a hit enemy fights, and the wave's counts move it from hiding to fighting
	[Fact]
	public void EnemyHitAndKilled ()
	{
		StartRound();
		Do("wait 0.02");
		Assert.Equal(ZombieState.Hide, Obj("Zombie(Clone)").GetComponent<Zombie>().zState);
		Do("send Zombie(Clone) ApplyDamage false");
		// One hit on the zombie sets it fighting and moves the wave's counters to two fighting,
		// none hiding.
		Assert.Equal(ZombieState.Fighting, Obj("Zombie(Clone)").GetComponent<Zombie>().zState);
		Assert.Equal(2, GangsterCS.hasFightingGCount);
		Assert.Equal(0, GangsterCS.hasHideGCount);
		Do("wait 0.08");
		int coins = GameData.coinCount;
		Output();
		Do("send Gangster(Clone) ApplyDamage false");
		Assert.True(Obj("EnemyBloodBar").activeSelf);
		// One body shot leaves 0.4 of the gangster's life; a hit that does not kill pays nothing
		// and counts no kill.
		Assert.Equal(0.4f, Blood(), 3);
		Assert.Contains("[sound] GameSound2 plays bullet_hit", Output());
		Assert.Equal(coins, GameData.coinCount);
		Assert.Equal(0, GameData.kills);

		Do("send Gangster(Clone) ApplyDamage false");
		// The second body shot kills; its reward, also stored in rewardCoins, is the base for the
		// headshot checks.
		int body = GameData.coinCount - coins;
		Assert.True(body > 0);
		Assert.Equal(body, GameData.rewardCoins);
		Assert.Equal(1, GameData.kills);
		Assert.Equal(0f, Blood());
		Assert.True(Obj("KillMsg").activeSelf);
		Assert.Equal("+" + body + " coins", Label("KillMsg"));
		string s = Output();
		Assert.Contains("[sound] GameSound plays money_take", s);
		Assert.Contains("[sound] GameSound plays gangster_die", s);
		Assert.DoesNotContain("nice_shot", s);
		Assert.Equal("GangstersDeath", Obj("Gangster(Clone)").tag);

		Assert.Contains("[sound] Zombie(Clone) plays zombie_die", Headshot(Obj("Zombie(Clone)"), body));
		Assert.Equal(2, GameData.kills);
		Assert.Equal(2, Alive().Length);
		Do("wait 0.1");
		// The Object-to-bool conversion skips enemies without a GangsterCS.
		Headshot(Alive().First(a => a.GetComponent<GangsterCS>()), body);
	}

	// 21: the last alive enemy's (here the gangster's) death brings a new wave while kills are short of needKillCount, then the level is won
	[Fact]
	public void LastKillMakesNextWaveOrWinsLevel ()
	{
		StartRound();
		Do("wait 0.1");
		int need = GameData.needKillCount, waves = 1;
		GameObject[] wave = Alive();
		while (true)
		{
			Assert.NotEmpty(wave);
			Assert.True(wave[0].GetComponent<GangsterCS>());
			// Killed in reverse, so wave[0], the gangster, dies last and its death decides what
			// follows.
			foreach (GameObject g in Enumerable.Reverse(wave))
			{
				g.SendMessage("ApplyDamage", true);
			}
			// Short of needKillCount, no member of the killed wave may keep the Gangsters tag and
			// a new wave must appear within 0.1 s.
			if (GameData.kills >= need)
			{
				break;
			}
			Assert.DoesNotContain(wave, g => g.tag == "Gangsters");
			Do("wait 0.1");
			wave = Alive();
			waves++;
		}
		Assert.True(waves > 1);
		Assert.Equal(need, GameData.gCountKilled_DefaultMode);
		Assert.Empty(Alive());
		// The result waits: hidden at 0.9 s after the last kill with the level still 1, shown at
		// 1.1 s with level 2 in GameData and PlayerPrefs.
		Do("wait 0.9");
		Assert.False(Obj("GameOver").activeSelf);
		Assert.Equal(1, LevelLineFire.curSelectLevel);
		Output();
		Do("wait 0.2");
		Assert.True(Obj("GameOver").activeSelf);
		Assert.Equal("Mission Complete", Label("ResultLabel"));
		Assert.Equal(2, LevelLineFire.curSelectLevel);
		Assert.Equal(2, GameData.level_DefaultMode_MAP[0]);
		Assert.Equal(2, PlayerPrefs.GetInt("level_DefaultMode_MAP0"));
		Assert.Contains("[sound] GameSound2 plays round_win", Output());
		Assert.Empty(Alive());
	}

	// 23: the map's bomb falls on the gangster: one explosion, the gangster hurt and thrown, the zombie far away not
	[Fact]
	public void BombFallsAndExplodes ()
	{
		StartRound();
		GameObject g = Obj("Gangster(Clone)"), z = Obj("Zombie(Clone)");
		Output();
		// Waits in 0.02 s steps, up to 3 s; the explosion must come between 0.5 and 1.5 s, the
		// bomb gone by then.
		while (!Obj("Explosion(Clone)") && Time.time < 3)
		{
			Do("wait 0.02");
		}
		Assert.InRange(Time.time, 0.5f, 1.5f);
		Assert.False(Obj("Bomb"));
		// The gangster gets a Rigidbody moving up (thrown); the far zombie gets none and plays no
		// hit sound.
		Assert.True(g.GetComponent<Rigidbody>());
		Assert.True(g.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.False(z.GetComponent<Rigidbody>());
		Assert.Equal(0.4f, Blood(), 3);
		string s = Output();
		Assert.Contains("[sound] GameSound2 plays bullet_hit", s);
		Assert.DoesNotContain("zombie_hit", s);
		// With duration t, one explosion is still there 0.2 + (t - 0.4) = t - 0.2 s later, and
		// none at t + 0.2 s.
		float y = g.transform.position.y, t = Obj("Explosion(Clone)").GetComponent<DestroyEffect>().duration;
		Do("wait 0.2");
		Assert.True(g.transform.position.y > y + 0.3f);
		Do("wait " + (t - 0.4f));
		Assert.Single(Engine.sceneObjects, o => o.name == "Explosion(Clone)");
		Do("wait 0.4");
		Assert.False(Obj("Explosion(Clone)"));
	}

	// 23: only gangsters within 5 m are hit; a second collision before the bomb is gone does nothing
	[Fact]
	public void BombRadiusAndSingleExplosion ()
	{
		StartRound();
		Do("wait 0.02");
		GameObject g = Obj("Gangster(Clone)"), z = Obj("Zombie(Clone)"), b = Obj("Bomb");
		// The bomb sits 4.5 m from the gangster, inside the 5 m radius, and the zombie 5.5 m
		// behind the bomb, outside it.
		b.transform.position = g.transform.position + new Vector3(0, 0, -4.5f);
		z.transform.position = b.transform.position + new Vector3(0, 0, -5.5f);
		Output();
		// Two collisions back to back must give one explosion, hurting the gangster to 0.4 and
		// killing nobody.
		Do("send Bomb OnCollisionEnter", "send Bomb OnCollisionEnter");
		Assert.Single(Engine.sceneObjects, o => o.name == "Explosion(Clone)");
		Assert.True(g.GetComponent<Rigidbody>());
		Assert.False(z.GetComponent<Rigidbody>());
		Assert.Equal(0.4f, Blood(), 3);
		Assert.Equal(0, GameData.kills);
		Assert.DoesNotContain("zombie_hit", Output());
		Do("wait 0.02");
		Assert.False(Obj("Bomb"));
	}
}
