// The scene that Unity would load from the game's scene file, built here in code: every object the scripts
// find or are wired to, their public fields set as the Inspector would, blank placeholder sounds and animation
// clips for the missing art. Tests build their scene through the same Build() (after Engine.Reset()).
using System.Reflection;
using UnityEngine;

public static class Scene
{
	// the 14 guns under the camera, by index (GameSniper.weapons): sound controller, clip name prefix
	static readonly string[] gunControllers = {
		"MP7SoundController", "Awp1BLTSoundController", "AK47SoundController", "PPSh41SoundController",
		"Awp2SoundController", "KrissSoundController", "M16a2SoundController", "XCRSoundController",
		"HK417SoundController", "Saiga12KSoundController", "FNFALSoundController", "K1A1SoundController",
		"M1911A1SoundController", "Mp5SoundController" };
	/// <summary>
	/// Parallel to gunControllers: entry i prefixes the clip names for the controller on Weapon i,
	/// so index 2 gives names such as ak47_shoot.
	/// </summary>
	static readonly string[] gunNames = {
		"mp7", "awp1", "ak47", "ppsh41", "awp2", "kriss", "m16a2", "xcr", "hk417", "saiga12k", "fnfal", "k1a1", "m1911a1", "mp5" };
	/// <summary>
	/// Sprite names for the eight store gun objects StoreGun0 to StoreGun7, in that order.
	/// </summary>
	static readonly string[] storeGunSprites = { "W_MP7", "W_awp", "W_AK47", "W_PPSh41", "W_awp2", "W_Kriss", "W_M16A2", "W_XCR" };

	/// <summary>
	/// Fixes the random seed, culture and screen size first, so the build and its scripts see them,
	/// then hands BuildObjects to Engine.Load to create the objects.
	/// </summary>
	public static void Build ()
	{
		// the same run every time: random numbers, and numbers in text as on the phone ("0.5", not "0,5")
		Random.seed = 1;
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		// A fixed 1280 by 720 screen, so anything sized from Screen comes out the same on each
		// run.
		Screen.width = 1280;
		Screen.height = 720;
		Engine.Load(BuildObjects);
	}

	static void BuildObjects ()
	{
		// first, so its Awake reads GameData before the others start
		GameSniper sniper = Obj("GameSniper").AddComponent<GameSniper>();
		Sounds();
		GameObject[] weapons;
		// Builds the player, its camera and the 14 guns; the gun array goes to GameSniper and the
		// player object later to the HUD.
		GameObject player = PlayerObj(out weapons);
		sniper.weapons = weapons;
		sniper.lineEf = Effect("LineEffect", 0.2f, false).transform;

		GameObject manager = Obj("GangsterManager");
		// Order matters: GangsterManagerS spawns gangsters[i % 2], so a wave alternates Gangster,
		// Zombie, Gangster and so on.
		manager.AddComponent<GangsterManagerS>().gangsters = new GameObject[] { GangsterPrefab(), ZombiePrefab() };

		Store();
		MenuLineFire menu = Obj("Menu").AddComponent<MenuLineFire>();
		menu.menuObj = Obj("MenuPanel", menu.gameObject);
		LevelLineFire level = Obj("Level").AddComponent<LevelLineFire>();
		// The level and rate panels start inactive, while the menu panel starts active.
		level.levelObj = Obj("LevelPanel", level.gameObject, 0, 0, 0, false);
		RateLineFire rate = Obj("Rate").AddComponent<RateLineFire>();
		rate.rateObj = Obj("RatePanel", rate.gameObject, 0, 0, 0, false);
		Label("RateText", rate.rateObj, "Enjoying the game? Rate it!");

		Joystick js = Touches();
		// Hud returns its Play panel and the game-over panel is made under it, so game over is
		// inactive in hierarchy whenever Play is off.
		GameObject play = Hud(player, js);

		OverLineFire over = Obj("Over").AddComponent<OverLineFire>();
		over.overObj = Obj("GameOver", play, 0, 0, 0, false);
		over.resultLabel = Label("ResultLabel", over.overObj, "");
		over.coinsLabel = Label("RewardLabel", over.overObj, "");
		over.killsLabel = Label("KillsLabel", over.overObj, "");

		EnemyBlood blood = Obj("EnemyBlood").AddComponent<EnemyBlood>();
		blood.bloodSlider = Slider("EnemyBloodBar", blood.gameObject, 1f, null, null);
		blood.msgLabel = Label("KillMsg", blood.gameObject, "");
		// The bar and the kill message start hidden; EnemyBlood turns each on when shown and off
		// again after its show time.
		blood.bloodSlider.gameObject.SetActive(false);
		blood.msgLabel.gameObject.SetActive(false);

		Obj("HintGui").AddComponent<HideGui>();
		Obj("TapjoyAds").AddComponent<TapjoyAds>();
	}

	// ---- objects and widgets ----

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		if (!active)
		{
			go.SetActive(false);
		}
		return go;
	}

	static GameObject Prefab (GameObject go)
	{
		// Registers the object with Engine.MakePrefab and returns it, so builders can end with
		// return Prefab(go).
		Engine.MakePrefab(go);
		return go;
	}

	static UILabel Label (string name, GameObject parent, string text)
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISlider Slider (string name, GameObject parent, float value, GameObject receiver, string function)
	{
		UISlider slider = Obj(name, parent).AddComponent<UISlider>();
		slider.sliderValue = value;
		slider.eventReceiver = receiver;
		slider.functionName = function;
		return slider;
	}

	/// <summary>
	/// Generic so the one helper adds either a UISprite or a UISlicedSprite.
	/// </summary>
	static T Sprite<T> (string name, GameObject parent, string spriteName) where T : UISprite
	{
		T sprite = Obj(name, parent).AddComponent<T>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	static BoxCollider Box (GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	// a standing person's collider: 1.8 m tall, 0.4 m radius
	static void Body (GameObject go)
	{
		CharacterController cc = go.AddComponent<CharacterController>();
		cc.center = new Vector3(0, 0.9f, 0);
		cc.radius = 0.4f;
		cc.height = 1.8f;
	}

	/// <summary>
	/// Names count from 1: Clips("footstep", 4, 0.35f) gives footstep1 to footstep4, each 0.35 s
	/// long.
	/// </summary>
	static AudioClip[] Clips (string name, int count, float length)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
		{
			clips[i] = new AudioClip(name + (i + 1), length);
		}
		return clips;
	}

	// every AudioClip field of a gun sound controller (Shoot, clipin, clipout, boltpull and its extras)
	static void GunClips (Component controller, string gun)
	{
		// Reflection over the controller's actual type finds its public fields; on the ak47
		// controller a clipin field gets "ak47_clipin", 0.6 s long, and Shoot gets 0.3 s.
		foreach (FieldInfo f in controller.GetType().GetFields())
		{
			if (f.FieldType == typeof(AudioClip))
			{
				f.SetValue(controller, new AudioClip(gun + "_" + f.Name.ToLower(), f.Name == "Shoot" ? 0.3f : 0.6f));
			}
		}
	}

	// one clip per animation name an enemy's enums can produce (None skipped), ~1 s, reloads 1.5 s
	static void AnimClips (Animation anim, params System.Type[] enums)
	{
		foreach (System.Type e in enums)
		{
			foreach (string n in System.Enum.GetNames(e))
			{
				// Names already present are skipped, so a name shared by two enums adds one clip;
				// the reload test is case-sensitive.
				if (n != "None" && anim[n] == null)
				{
					anim.AddClip(new AnimationClip(n, n.Contains("reload") ? 1.5f : 1f), n);
				}
			}
		}
	}

	/// <summary>
	/// An effect prefab that DestroyEffect removes after duration seconds, with a particle system
	/// only when asked.
	/// </summary>
	static GameObject Effect (string name, float duration, bool particles)
	{
		GameObject go = Obj(name);
		if (particles)
		{
			go.AddComponent<ParticleSystem>();
		}
		go.AddComponent<DestroyEffect>().duration = duration;
		return Prefab(go);
	}

	// ---- sounds ----

	static void Sounds ()
	{
		// Blank clips fill the sound controllers' fields; only their names and lengths are set.
		GameSoundController s = Obj("GameSound").AddComponent<GameSoundController>();
		s.button = new AudioClip("button_click", 0.2f);
		s.dryFireClip = new AudioClip("dry_fire", 0.3f);
		s.dieClips = Clips("gangster_die", 3, 1f);
		s.Shoot = Clips("m4a1_shoot", 2, 0.2f);
		s.clipin = new AudioClip("m4a1_clipin", 0.6f);
		s.clipout = new AudioClip("m4a1_clipout", 0.6f);
		s.boltpull = new AudioClip("m4a1_boltpull", 0.6f);
		s.drinkMedkit = new AudioClip("drink_medkit", 1f);
		s.moneyTake = new AudioClip("money_take", 0.5f);
		s.switchShot = new AudioClip("switch_weapon", 0.4f);
		s.zombieAttack = Clips("zombie_attack", 2, 0.8f);
		s.zombieJS = Clips("zombie_roar", 2, 1.5f);
		s.zombieDie = Clips("zombie_die", 2, 1.2f);
		s.zombieHited = Clips("zombie_hit", 2, 0.5f);
		s.hjs = Clips("battle_ambience", 2, 12f);

		GameSoundController2 s2 = Obj("GameSound2").AddComponent<GameSoundController2>();
		s2.fail = new AudioClip("round_fail", 2f);
		s2.win = new AudioClip("round_win", 2f);
		s2.hit = Clips("bullet_hit", 3, 0.3f);
		s2.radio = Clips("radio_chatter", 3, 3f);
		s2.menuSound = new AudioClip("menu_music", 60f);
		s2.footStepClips = Clips("footstep", 4, 0.35f);
		s2.nices = Clips("nice_shot", 2, 1f);
	}

	// ---- the player: body, aim point, camera, guns ----

	static GameObject PlayerObj (out GameObject[] weapons)
	{
		GameObject p = Obj("_Player");
		// Tagged Player on layer 8; enemy bodies get layer 9.
		p.tag = "Player";
		p.layer = 8;
		Body(p);
		p.AddComponent<Player>();
		Obj("towardto", p, 0, 1.6f, 0);
		// Tagged MainCamera and placed 1.7 m up; GameSniper.Awake takes Camera.mainCamera's
		// transform as playerController.
		GameObject cam = Obj("Main Camera", p, 0, 1.7f, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		weapons = new GameObject[gunControllers.Length];
		for (int i = 0; i < weapons.Length; i++)
		{
			// Each gun starts inactive under the camera; GameSniper.switchWeapon turns on the one
			// at the chosen index.
			weapons[i] = Obj("Weapon" + i, cam, 0.2f, -0.2f, 0.5f, false);
			// AddComponent by type name adds controller i, and GunClips fills it with clips named
			// from gunNames[i].
			GunClips(weapons[i].AddComponent(gunControllers[i]), gunNames[i]);
		}
		return p;
	}

	// ---- enemies (prefabs) ----

	static GameObject EnemyBody (string name)
	{
		GameObject g = Obj(name);
		g.tag = "Gangsters";
		g.layer = 9;
		Body(g);
		// Animation is added here so the prefab builders can fill g.animation with clips.
		g.AddComponent<NavMeshAgent>();
		g.AddComponent<Animation>();
		return g;
	}

	static GameObject GangsterPrefab ()
	{
		GameObject g = EnemyBody("Gangster");
		AnimClips(g.animation, typeof(IDLECS), typeof(FIGHTINGCS), typeof(DIECS), typeof(READYFIGHTCS),
			typeof(HIDECS), typeof(FINDINGPLAYERCS), typeof(RANDOMWALKCS), typeof(RELOADCS));
		GangsterCS cs = g.AddComponent<GangsterCS>();
		GameObject body = Obj("Body", g, 0, 0.9f, 0);
		body.AddComponent<Renderer>();
		// The one Body child serves as both bfObj and gBody.
		cs.bfObj = body;
		cs.gBody = body.transform;
		cs.headobj = Obj("Head", g, 0, 1.7f, 0).transform;
		cs.fireEffect = Obj("FireEffect", g, 0.2f, 1.4f, 0.7f);
		cs.fireEffect.AddComponent<ParticleSystem>();
		// 1 << 0 is mask value 1: layer 0 only.
		cs.layerMask = 1 << 0;
		g.AddComponent<GangsterAnimNew>();
		g.AddComponent<GangsterSoundControllerNew>();
		return Prefab(g);
	}

	static GameObject ZombiePrefab ()
	{
		GameObject z = EnemyBody("Zombie");
		// The zombie's enums are the gangster's set without a reload enum.
		AnimClips(z.animation, typeof(IDLEZB), typeof(FIGHTINGZB), typeof(DIEZB), typeof(READYFIGHTZB),
			typeof(HIDEZB), typeof(FINDINGPLAYERZB), typeof(RANDOMWALKZB));
		Zombie zs = z.AddComponent<Zombie>();
		zs.headobj = Obj("Head", z, 0, 1.7f, 0).transform;
		zs.layerMask = 1 << 0;
		z.AddComponent<ZombieAnim>();
		z.AddComponent<ZombieSound>();
		return Prefab(z);
	}

	// ---- maps (prefabs): ground, a low wall (cover when squatting), enemy points, a falling bomb ----

	static readonly float[][] mapPoints = {
		new float[] { -3, 15, 5, 18, -9, 17, 8, 26 }, new float[] { 0, 13, -6, 19, 7, 21 }, new float[] { 3, 14, -9, 18, 9, 17, -2, 27 } };
	/// <summary>
	/// Flat x, z pairs per map, like mapPoints: map n at index n - 1, so enemy points number 4, 3
	/// and 4 and hide points 2, 3 and 2.
	/// </summary>
	static readonly float[][] mapHidePoints = {
		new float[] { -12, 22, 11, 25 }, new float[] { -13, 24, 12, 22, 1, 29 }, new float[] { -14, 20, 13, 28 } };

	static GameObject Map (int n, GameObject explosion)
	{
		GameObject m = Obj("Map" + n);
		m.tag = "MAP";
		// A box with centre -0.5 and height 1 spans y -1 to 0, so the 200 by 200 ground's top is
		// at y = 0; the wall below likewise spans y 0 to 1.2.
		Box(Obj("Ground", m), new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
		Box(Obj("Wall", m, -3, 0, 3), new Vector3(0, 0.6f, 0), new Vector3(4, 1.2f, 0.5f));
		float[] p = mapPoints[n - 1];
		for (int i = 0; i < p.Length; i += 2)
		{
			// Points are named from 1 and tagged with the map number: map 1's first pair becomes
			// GangstersPoint1 at (-3, 0, 15) tagged GangstersPoint1, the tag GangsterManagerS
			// searches by.
			Obj("GangstersPoint" + (i / 2 + 1), m, p[i], 0, p[i + 1]).tag = "GangstersPoint" + n;
		}
		float[] h = mapHidePoints[n - 1];
		for (int i = 0; i < h.Length; i += 2)
		{
			Obj("GangstersHidePoint" + (i / 2 + 1), m, h[i], 0, h[i + 1]).tag = "GangstersHidePoint" + n;
		}
		// The bomb starts 5 m above the map's first enemy point with a Rigidbody; one explosion
		// prefab serves all three maps.
		GameObject bomb = Obj("Bomb", m, p[0], 5, p[1]);
		Box(bomb, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f));
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<Bomb>().bombBz = explosion;
		return Prefab(m);
	}

	// ---- the store (StoreLineFire) and the weapon store (WeaponLineFire) ----

	static void Store ()
	{
		GameObject root = Obj("Store");
		StoreLineFire s = root.AddComponent<StoreLineFire>();
		GameObject panel = Obj("StorePanel", root, 0, 0, 0, false);
		s.storeObj = panel;
		s.coins = Label("StoreCoins", panel, "");
		s.weaponObj = Obj("WeaponPanel", panel);
		s.settingObj = Obj("SettingPanel", panel);
		s.shopObj = Obj("ShopPanel", panel);
		// beside the store panel, not in it: ShowStore hides it before it turns the store panel on recursively
		s.mapObj = Obj("MapPanel", root, 0, 0, 0, false);
		s.rankObj = Obj("RankPanel", panel);
		// Starts at 0.47 and names OnSensitivity on the store root, where StoreLineFire is
		// attached.
		s.sensitivity = Slider("SensitivitySlider", s.settingObj, 0.47f, root, "OnSensitivity");
		s.sensitivityLabel = Label("SensitivityLabel", s.settingObj, "Adjust Sensitivity:");
		s.mapSelected = new GameObject[3];
		s.levelLabels = new UILabel[3];
		s.customLabels = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			s.mapSelected[i] = Obj("Map" + (i + 1) + "Selected", s.mapObj);
			s.levelLabels[i] = Label("RankLevel" + (i + 1), s.rankObj, "");
			s.customLabels[i] = Label("RankCustom" + (i + 1), s.rankObj, "");
		}
		// Lock objects exist only for maps 2 and 3; map 1 is the map GameData unlocks by default.
		s.unlockSelected = new GameObject[] { Obj("Map2Lock", s.mapObj), Obj("Map3Lock", s.mapObj) };
		s.dLight = Obj("Directional Light", null, 0, 10, 0).AddComponent<Light>();
		s.map1Skybox = new Material();
		GameObject explosion = Effect("Explosion", 2f, true);
		s.maps = new GameObject[] { Map(1, explosion), Map(2, explosion), Map(3, explosion) };

		GameObject wp = s.weaponObj;
		WeaponLineFire w = Obj("WeaponStore").AddComponent<WeaponLineFire>();
		// The weapon store writes coins into the same label as the store.
		w.coins = s.coins;
		w.weaponsObjs = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			w.weaponsObjs[i] = Sprite<UISprite>("StoreGun" + i, wp, storeGunSprites[i]).gameObject;
		}
		w.bulletPriceBg = new GameObject[4];
		w.bulletPrice = new UILabel[4];
		w.unlockPriceBg = new GameObject[4];
		w.unlockPrice = new UILabel[4];
		w.equip = new GameObject[4];
		w.equipLabel = new UILabel[4];
		w.dmgsLabel = new UILabel[4];
		w.fratesLabel = new UILabel[4];
		w.bulletCount = new UILabel[4];
		w.wlocks = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Slot names count from 1 while array indexes count from 0: index 0 is Slot1.
			string k = "" + (i + 1);
			GameObject slot = Obj("Slot" + k, wp);
			w.bulletPriceBg[i] = Obj("BulletPriceBg" + k, slot);
			w.bulletPrice[i] = Label("BulletPrice" + k, slot, "");
			w.unlockPriceBg[i] = Obj("UnlockPriceBg" + k, slot);
			w.unlockPrice[i] = Label("UnlockPrice" + k, slot, "");
			w.equip[i] = Obj("Equip" + k, slot);
			w.equipLabel[i] = Label("EquipLabel" + k, w.equip[i], "Equip");
			w.dmgsLabel[i] = Label("Dmg" + k, slot, "");
			w.fratesLabel[i] = Label("Frate" + k, slot, "");
			w.bulletCount[i] = Label("BulletCount" + k, slot, "");
			w.wlocks[i] = Obj("Lock" + k, slot);
		}
	}

	// ---- touch input: joystick GUI textures, FingerEvent, FingerGestures, AdjustGui ----

	static Joystick Touches ()
	{
		GameObject bg = Obj("JoystickBg");
		bg.tag = "GUI";
		GUITexture bgTex = bg.AddComponent<GUITexture>();
		bgTex.pixelInset = new Rect(40, 40, 128, 128);
		GameObject thumb = Obj("Joystick");
		thumb.tag = "GUI";
		GUITexture thumbTex = thumb.AddComponent<GUITexture>();
		// Both insets share a centre: 40 + 128 / 2 = 104 and 72 + 64 / 2 = 104.
		thumbTex.pixelInset = new Rect(72, 72, 64, 64);
		Joystick js = thumb.AddComponent<Joystick>();

		FingerEvent fe = Obj("FingerEvent").AddComponent<FingerEvent>();
		fe.joyStickBg = bgTex;
		fe.joyStick = thumbTex;
		fe.leftJoystick = js;
		Obj("FingerGestures").AddComponent<FingerGestures>();
		Obj("AdjustGui").AddComponent<AdjustGui>();
		return js;
	}

	// ---- the HUD (PlayLineFire) ----

	static GameObject Hud (GameObject player, Joystick js)
	{
		GameObject root = Obj("HUD");
		PlayLineFire p = root.AddComponent<PlayLineFire>();
		// The Play panel starts inactive; GameSniper.startGame shows it through
		// PlayLineFire.ShowPlay.
		GameObject play = Obj("Play", root, 0, 0, 0, false);
		p.playObj = play;
		p.playerObj = player;
		p.js = js;
		// Starts at 0.5 and names DoCameraFovS on the HUD root, where PlayLineFire is attached.
		p.cameraFovS = Slider("ZoomSlider", play, 0.5f, root, "DoCameraFovS");
		p.backObj = Obj("BackBtn", play);
		p.switchObj = Obj("SwitchBtn", play);
		p.hideObj = Obj("HideBtn", play);
		p.nohideObj = Obj("ShootBtn", play);
		p.Slight = Obj("SlightBtn", play);
		p.gunClip = Label("GunClip", play, "");
		p.medicalCount = Label("MedicalCount", play, "");
		p.coinsCount = Label("CoinsCount", play, "");
		p.bloodValue = Slider("BloodBar", play, 1f, null, null);
		p.gCount = Label("GrenadeCount", play, "");
		p.killCount = Label("KillCount", play, "");
		p.medicalSS = Sprite<UISlicedSprite>("MedicalIcon", play, "medkit");
		p.clipSS = Sprite<UISlicedSprite>("ClipIcon", play, "clip");
		p.gSS = Sprite<UISlicedSprite>("GrenadeIcon", play, "grenade");
		p.weaponSS = Sprite<UISprite>("WeaponIcon", play, "WB_awp_2");
		p.limitTime = Label("LimitTime", Obj("TimeBox", play), "");
		p.level = Label("LevelLabel", Obj("LevelBox", play), "");
		p.yd = Obj("Hint", play);
		Label("HintText", p.yd, "Swipe to aim, tap the sight to zoom");
		return play;
	}
}
