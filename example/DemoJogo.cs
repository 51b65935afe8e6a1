// The main scene, DemoJogo: the arena with the player, the camera, the shop with its shelf and
// signs, the fairy, the towers, the iron bars, the NGUI panels and buttons, and the prefabs that
// Resources.Load names. The art is blank placeholders; the layout keeps what a job taps in view.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	/// <summary>
	/// The camera pose for the shop view. InView places the shop anchor, shelf slots, shelf potions
	/// and signs relative to it, so moving or turning this pose moves them all together.
	/// </summary>
	static readonly Vector3 ShopViewPosition = new Vector3(0.18f, 0.71f, -1.2f);
	static readonly Quaternion ShopViewRotation = Quaternion.Euler(3.1f, 14, 0);

	/// <summary>A point in the shop view, the camera's pose there: x and y across, z ahead.</summary>
	static Vector3 InView (float x, float y, float z)
	{
		// Turns the offset by the view's rotation, then adds the view's position. For example,
		// InView(0, 0, 4) lands near (1.15, 0.49, 2.68): the 3.1-degree pitch drops the point
		// about 0.22, and the 14-degree yaw moves it about 0.97 along x.
		return ShopViewPosition + ShopViewRotation * new Vector3(x, y, z);
	}

	/// <summary>
	/// Puts a UISprite on a new child at the parent's position. Like most widgets built here, it is
	/// given its parent's position and no offset.
	/// </summary>
	static GameObject Sprite (string name, GameObject parent)
	{
		GameObject go = Obj(name, parent.transform.position, parent);
		go.AddComponent<UISprite>();
		return go;
	}

	/// <summary>
	/// Works like Sprite but adds a UIFilledSprite, and returns the component rather than the
	/// object.
	/// </summary>
	static UIFilledSprite Fill (string name, GameObject parent)
	{
		return Obj(name, parent.transform.position, parent).AddComponent<UIFilledSprite>();
	}

	/// <summary>An NGUI button: a sprite with a collider, UIButton, and the message it sends to its target.</summary>
	static GameObject Button (string name, GameObject parent, GameObject target, string function)
	{
		// The collider lets NGUI's touch raycast hit the sprite; tweenTarget points the button at
		// its own object.
		GameObject go = Sprite(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>().tweenTarget = go;
		// UIButtonMessage sends functionName to target by name, so the target needs a method of
		// that name. Most buttons here aim at the shop object; the wave and pause buttons aim at
		// the GameManager.
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return go;
	}

	static ParticleSystem Particles (string name, GameObject parent)
	{
		return Obj(name, parent.transform.position, parent).AddComponent<ParticleSystem>();
	}

	/// <summary>A box collider; a trigger sits on layer 2 (Ignore Raycast), so that taps go through it.</summary>
	static BoxCollider Box (GameObject go, Vector3 size, Vector3 center, bool trigger)
	{
		// Only trigger boxes change layer; solid ones keep whatever layer the object already has.
		if (trigger) go.layer = 2;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Names run from prefix0 up to one below count, each a UISprite under parent; a count of 0
	/// gives an empty list.
	/// </summary>
	static List<GameObject> Sprites (string prefix, int count, GameObject parent)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < count; i++) list.Add(Sprite(prefix + i, parent));
		return list;
	}

	/// <summary>
	/// Works like Sprites but builds UILabels with empty text, each at the parent's position.
	/// </summary>
	static List<UILabel> Labels (string prefix, int count, GameObject parent)
	{
		List<UILabel> list = new List<UILabel>();
		for (int i = 0; i < count; i++) list.Add(Label(prefix + i, "", parent.transform.position, parent));
		return list;
	}

	static AnimationClip AnimClip (string name, float length, bool loop, params object[] events)
	{
		// Looping clips wrap with Loop; the rest play once.
		AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
		// Reads events as name, time pairs; the i + 1 < Length test drops a trailing name that has
		// no time. The casts unbox, so a time passed as an int, such as 1 instead of 1f, throws
		// InvalidCastException.
		for (int i = 0; i + 1 < events.Length; i += 2) clip.AddEvent(new AnimationEvent { functionName = (string)events[i], time = (float)events[i + 1] });
		return clip;
	}

	static Animation Clips (GameObject go, params AnimationClip[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		// Each clip is stored under its own name, the key Animation uses to play it.
		foreach (AnimationClip clip in clips) animation.AddClip(clip, clip.name);
		return animation;
	}

	static void DemoJogo ()
	{
		// The UI root sits at y = 100, far above the arena, and the panels below are built at its
		// position.
		GameObject ui = Obj("UI Root", new Vector3(0, 100, 0));

		// ---- the arena ----
		GameObject floor = Obj("Floor", Vector3.zero);
		floor.tag = "Floor";
		// The floor's box is 0.1 thick with its center at -0.05, so its top lies at y = 0. It
		// spans x from -5 to 5 and z from -3.75 to 5.25.
		Box(floor, new Vector3(10, 0.1f, 9), new Vector3(0, -0.05f, 0.75f), false);

		GameObject managerObject = Obj("GameManager", Vector3.zero);
		GameObject playerObject = Obj("Player", new Vector3(0, 0.12f, 0));
		GameObject cameraObject = MainCamera("Main Camera", new Vector3(0, 3, -6), new Vector3(20, 0, 0));
		// The shop anchor sits 4 ahead of and 0.4 below the shop view, and the shop object starts
		// at that same point.
		GameObject shopPosition = Obj("ShopPosition", InView(0, -0.4f, 4));
		GameObject shopObject = Obj("Shop", shopPosition.transform.position);
		shopObject.transform.localScale = new Vector3(0.12593f, 0.12593f, 0.12593f);
		GameObject buttonSound = Sound("ButtonSound");

		GameManager manager = managerObject.AddComponent<GameManager>();
		managerObject.AddComponent<AudioSource>();
		managerObject.AddComponent<PlaySound>().maSound = Clip("WaveSound");
		Player player = playerObject.AddComponent<Player>();
		Shop shop = shopObject.AddComponent<Shop>();

		// ---- the camera ----
		cameraObject.GetComponent<Camera>().fieldOfView = 30.8f;
		MyCamera myCamera = cameraObject.AddComponent<MyCamera>();
		myCamera.player = playerObject;
		myCamera.gameManager = managerObject;
		myCamera.shop = shopObject;
		myCamera.gameMusic = new List<AudioClip>();
		// Five tracks, Music0 to Music4, in that order.
		for (int i = 0; i < 5; i++) myCamera.gameMusic.Add(Clip("Music" + i));

		// BuildPlayer must run before BuildShop, because the weapons and potions built there copy
		// player.fireParticle, which BuildPlayer sets.
		BuildPlayer(player, playerObject, managerObject, shopObject, cameraObject, ui);
		BuildManager(manager, player, shopObject, cameraObject, ui, buttonSound);
		BuildShop(shop, manager, shopObject, cameraObject, playerObject, ui, buttonSound);
		BuildPrefabs();
	}

	static void BuildPlayer (Player player, GameObject playerObject, GameObject managerObject, GameObject shopObject, GameObject cameraObject, GameObject ui)
	{
		playerObject.tag = "Player";
		Box(playerObject, new Vector3(0.3f, 0.4f, 0.3f), new Vector3(0, 0.08f, 0), false);
		playerObject.AddComponent<AudioSource>();
		playerObject.AddComponent<PlaySound>().maSound = Clip("HitSound");
		// Each clip's events are pairs of method name and time. Jump lasts 1.2 seconds with its
		// last event at 1.05; atk fires WeaponColliderActivate at 0.4; death fires DeathEmoticon
		// at 0.5.
		Clips(playerObject,
			AnimClip("idle", 1f, true),
			AnimClip("walk", 1f, true),
			AnimClip("slide", 1f, true),
			AnimClip("jump", 1.2f, false, "JumpSmoke", 0f, "JumpSmoke2", 0.3f, "JumpFinalStage", 1.05f),
			AnimClip("atk", 1f, false, "WeaponColliderActivate", 0.4f, "AttackIsPossible", 0.95f),
			AnimClip("launch", 1f, false, "PotTrail", 0.1f, "PlayerAttack", 0.5f, "DeactivatePotTrail", 0.95f),
			AnimClip("wth", 2f, false),
			AnimClip("death", 1.5f, false, "DeathEmoticon", 0.5f));
		player.myCam = cameraObject;
		player.gameManager = managerObject;
		player.shop = shopObject;
		// itemRef is a root object, not a child of the player, and emoticonRef hangs 0.5 above it
		// as its child.
		player.itemRef = Obj("ItemRef", playerObject.transform.position);
		player.emoticonRef = Obj("EmoticonRef", playerObject.transform.position + new Vector3(0, 0.5f, 0), player.itemRef);
		player.handReference = Obj("HandReference", playerObject.transform.position + new Vector3(0.15f, 0.1f, 0.1f), playerObject);
		// The weapon hitbox is a trigger 0.35 ahead of the player. Its PlayerAttack points back at
		// the player.
		GameObject weaponCollider = Obj("WeaponCollider", playerObject.transform.position + new Vector3(0, 0.05f, 0.35f), playerObject);
		Box(weaponCollider, new Vector3(0.4f, 0.3f, 0.4f), Vector3.zero, true);
		weaponCollider.AddComponent<PlayerAttack>().player = player;
		player.weaponCollider = weaponCollider;
		player.jumpSmoke = Particles("JumpSmoke", playerObject);
		player.jumpTrail = Particles("JumpTrail", playerObject);
		player.moveTrail = Obj("MoveTrail", playerObject.transform.position, playerObject);
		player.myMaterial = new Material { name = "PlayerMaterial" };
		// Two textures, in order: PlayerSkin, then PlayerHurt.
		player.myTextures = new List<Texture> { new Texture { name = "PlayerSkin" }, new Texture { name = "PlayerHurt" } };
		player.crossesAndHearts = Particles("CrossesAndHearts", playerObject);
		player.crossesAndHearts.gameObject.AddComponent<AudioSource>();
		player.crossesAndHearts.gameObject.AddComponent<PlaySound>().maSound = Clip("HealSound");
		player.playerTakingDamage = Particles("PlayerTakingDamage", playerObject);
		player.iceIceBaby = Obj("PlayerIce", playerObject.transform.position, playerObject);
		player.iceBreak = Particles("PlayerIceBreak", playerObject);
		player.iceBreak.gameObject.AddComponent<AudioSource>();
		player.iceBreak.gameObject.AddComponent<PlaySound>().maSound = Clip("IceBreakSound");
		player.poisonPoisonBaby = Particles("PlayerPoison", playerObject);
		player.iAmAngryAllTheTime = Particles("RageParticles", playerObject);
		// The fire particle is a prefab carrying SelfDestruct with time 3. Every weapon and potion
		// prefab built later gets this same prefab as firePart.
		player.fireParticle = Host.MakePrefab(Obj("FireParticle", Vector3.zero));
		player.fireParticle.AddComponent<ParticleSystem>();
		player.fireParticle.AddComponent<SelfDestruct>().time = 3f;
		player.berserkMax = 20f;
		player.timeWaitAtk = 0.5f;

		GameObject hud = Obj("HudPanel", ui.transform.position, ui);
		player.hpPanel = hud;
		player.healthSlider = Fill("HealthBar", hud);
		player.berserkSlider = Fill("RageBar", hud);
		player.berserkWAH = Sprite("WahShout", hud);
		player.deathMessage = Label("DeathMessage", "You died!", hud.transform.position, hud).gameObject;
		player.tapThis = Label("TapThis", "Tap!", hud.transform.position, hud).gameObject;
		GameObject icons = Obj("WeaponIconsPanel", hud.transform.position, hud);
		player.iconsPanel = icons;
		player.weaponIcons = Sprites("WeaponIcon", 3, icons);
		player.weaponIconsPosition = new List<GameObject>();
		// Four icon positions, 0.2 apart along x, serve three weapon icons and five alternative
		// icons.
		for (int i = 0; i < 4; i++) player.weaponIconsPosition.Add(Obj("WeaponIconPosition" + i, icons.transform.position + new Vector3(i * 0.2f, 0, 0), icons));
		player.weaponIconsAlt = Sprites("WeaponIconAlt", 5, icons);

		player.missSound = Sound("MissSound");
		player.changeWeaponSound = Sound("ChangeWeaponSound");
		player.booSound = Sound("BooSound");
		player.iceSound = Sound("IceSound");
		player.slideSound = Sound("SlideSound");
		player.jumpSound = Sound("JumpSound");
		player.lowHealthSound = Sound("LowHealthSound");
		player.potionSmash = Sound("PotionSmashSound");
		player.damageTakenSound = Sound("DamageTakenSound");
		player.tremorSound = Sound("PlayerTremorSound");

		// A prefab carrying only TouchEffect, kept on the player.
		GameObject touch = Host.MakePrefab(Obj("TouchEffect", Vector3.zero));
		touch.AddComponent<TouchEffect>();
		player.touchEffect = touch;
	}

	static void BuildManager (GameManager manager, Player player, GameObject shopObject, GameObject cameraObject, GameObject ui, GameObject buttonSound)
	{
		GameObject managerObject = manager.gameObject;
		manager.player = player;
		manager.shop = shopObject;
		manager.cam = cameraObject;
		manager.mySecCam = new List<GameObject> { Obj("ShopCam0", Vector3.zero), Obj("ShopCam1", Vector3.zero) };
		// Spawn points sit at the player's height of 0.12. Two are at z = 4, 1.8 on either side of
		// center; two are at the back corners, at ±3.5 on x and z = -2.5.
		manager.spawnPoint = new List<GameObject> {
			Obj("SpawnPoint0", new Vector3(-1.8f, 0.12f, 4f)), Obj("SpawnPoint1", new Vector3(1.8f, 0.12f, 4f)),
			Obj("SpawnPoint2", new Vector3(3.5f, 0.12f, -2.5f)), Obj("SpawnPoint3", new Vector3(-3.5f, 0.12f, -2.5f))
		};
		// The boss appears straight ahead at z = 4, between the two front spawn points.
		manager.bossSpawnPoint = Obj("BossSpawnPoint", new Vector3(0, 0.12f, 4f));
		manager.puff = Particles("ShopPuff", shopObject);
		manager.achievs = BuildFairy(shopObject);
		// Item spawn points are high and far off (y = 2, z = 5); the landing points are on the
		// floor, one ahead of center and one behind.
		manager.itemSpawnPoint = new List<GameObject> { Obj("ItemSpawnPoint0", new Vector3(4, 2, 5)), Obj("ItemSpawnPoint1", new Vector3(-4, 2, 5)) };
		manager.playerItemRefPosition = new List<GameObject> { Obj("ItemLanding0", new Vector3(0, 0.12f, 3)), Obj("ItemLanding1", new Vector3(0, 0.12f, -2)) };
		manager.soundTakeIt = new List<GameObject>();
		for (int i = 0; i < 5; i++) manager.soundTakeIt.Add(Sound("TakeItSound" + i));
		// The bars start at their up position. ironBarsPositions holds the down point, 2 lower,
		// and then the up point.
		manager.ironBars = Obj("IronBars", new Vector3(0, 0, 5.5f));
		manager.ironBarsDust = Particles("IronBarsDust", manager.ironBars);
		manager.ironBarsPositions = new List<GameObject> { Obj("IronBarsDown", new Vector3(0, -2, 5.5f)), Obj("IronBarsUp", new Vector3(0, 0, 5.5f)) };
		manager.towers = new List<Trap>();
		// Towers get numbers 0 to 3, which BuildTower turns into their angles.
		for (int i = 0; i < 4; i++) manager.towers.Add(BuildTower(i, managerObject, player));
		// The fade plane sits at the UI root's height, 1 nearer on z.
		manager.fadeOut = Plane("FadeOut", new Vector3(0, 100, -1));
		manager.puffSound = Sound("PuffSound");
		manager.coinGotSound = Sound("CoinGotSound");
		manager.tremorSound = Sound("TremorSound");
		manager.buttonSound = buttonSound;

		GameObject wavePanel = Obj("WavePanel", ui.transform.position, ui);
		manager.wavePanel = wavePanel;
		manager.waveLabel = Label("WaveLabel", "", wavePanel.transform.position, wavePanel);
		GameObject goldPanel = Obj("GoldPanel", ui.transform.position, ui);
		manager.goldPanel = goldPanel;
		manager.goldLabel = Label("GoldLabel", "", goldPanel.transform.position, goldPanel).gameObject;
		manager.goldLabelPanel = Obj("GoldLabelPanel", goldPanel.transform.position, goldPanel);
		manager.goldLabels = new List<GameObject>();
		foreach (UILabel label in Labels("GoldGain", 5, manager.goldLabelPanel)) manager.goldLabels.Add(label.gameObject);
		manager.goldLabelStartPosition = Obj("GoldGainStart", goldPanel.transform.position + new Vector3(0, -1, 0), goldPanel);
		// The order is fixed: the kill bar's object, its frame, then the wave-complete sprite.
		manager.waveCounterSprites = new List<GameObject> { Fill("KillBar", ui).gameObject, Sprite("KillBarFrame", ui), Sprite("WaveComplete", ui) };
		// Pause and resume both send PauseTheGame to the manager.
		manager.pauseButtons = new List<GameObject> { Button("PauseButton", ui, managerObject, "PauseTheGame"), Button("ResumeButton", ui, managerObject, "PauseTheGame") };

		// HelpTap is a prefab with SelfDestruct set to 2; HelpTapAttack carries LookingToCam.
		GameObject helpTap = Host.MakePrefab(Obj("HelpTap", Vector3.zero));
		helpTap.AddComponent<SelfDestruct>().time = 2f;
		manager.helpTap = helpTap;
		GameObject helpTapAtk = Host.MakePrefab(Obj("HelpTapAttack", Vector3.zero));
		helpTapAtk.AddComponent<LookingToCam>();
		manager.helpTapAtk = helpTapAtk;
		// The spectator potion is a prefab with a trigger box, tagged Potion, with healingValue
		// 10, its own break clip and its own smoke prefab.
		GameObject pot = Host.MakePrefab(Obj("SpectatorPotion", Vector3.zero));
		pot.tag = "Potion";
		Box(pot, new Vector3(0.2f, 0.2f, 0.2f), Vector3.zero, true);
		pot.AddComponent<AudioSource>();
		pot.AddComponent<PlaySound>().maSound = Clip("PotionBreakSound");
		TempPot tempPot = pot.AddComponent<TempPot>();
		tempPot.healingValue = 10f;
		tempPot.weaponSmoke = SmokePrefab("PotionSmoke");
		manager.tempPot = pot;
	}

	static ParticleSystem SmokePrefab (string name)
	{
		// The smoke prefab carries SelfDestruct with time 1, and its ParticleSystem is returned.
		// Each weapon, each potion prefab and the spectator potion gets its own.
		GameObject smoke = Host.MakePrefab(Obj(name, Vector3.zero));
		smoke.AddComponent<SelfDestruct>().time = 1f;
		return smoke.AddComponent<ParticleSystem>();
	}

	/// <summary>The fairy flies between its positions beside the shop.</summary>
	static GameObject BuildFairy (GameObject shopObject)
	{
		GameObject fairy = Obj("Fairy", shopObject.transform.position + new Vector3(0, 1, 0));
		Achievs achievs = fairy.AddComponent<Achievs>();
		achievs.positions = new List<GameObject>();
		// Fairy positions are root objects near the shop, stepping 0.3 along x and 0.1 up. From
		// the shop, i = 0 is at (-0.3, 1, 0) and i = 2 at (0.3, 1.2, 0).
		for (int i = 0; i < 3; i++) achievs.positions.Add(Obj("FairyPosition" + i, shopObject.transform.position + new Vector3(i * 0.3f - 0.3f, 1 + i * 0.1f, 0)));
		achievs.timeMove = 2f;
		return fairy;
	}

	/// <summary>A tower: 15 particles (five an element), four zones and a blast, the player detector.</summary>
	static Trap BuildTower (int number, GameObject managerObject, Player player)
	{
		float angle = 45 + number * 90;
		// Towers stand at 45, 135, 225 and 315 degrees on a circle of radius 3.2 around z = 0.75,
		// the floor's center; tower 0 is near (2.26, 0, 3.01). Each one starts 2 below that place.
		Vector3 place = Quaternion.Euler(0, angle, 0) * new Vector3(0, 0, 3.2f) + new Vector3(0, 0, 0.75f);
		GameObject tower = Obj("Tower" + number, place - new Vector3(0, 2, 0));
		Box(tower, new Vector3(0.6f, 2f, 0.6f), new Vector3(0, 1, 0), false);
		tower.AddComponent<AudioSource>();
		tower.AddComponent<PlaySound>().maSound = Clip("TowerSound");
		Trap trap = tower.AddComponent<Trap>();
		trap.gameManager = managerObject;
		trap.player = player;
		trap.towerNumber = number;
		// down is read after the tower is placed low, so the shield, zones and detector are built
		// around the lowered position. Being children, they move with the tower.
		Vector3 down = tower.transform.position;
		trap.trapProtection = Obj("TowerShield" + number, down, tower);
		trap.trapParticle = new List<ParticleSystem>();
		// Fifteen particles, named from TowerParticle<number>_0 to _14.
		for (int i = 0; i < 15; i++) trap.trapParticle.Add(Particles("TowerParticle" + number + "_" + i, tower));
		trap.trapColliders = new List<GameObject>();
		for (int i = 0; i < 5; i++) {
			// Zones 0 to 3 are 0.9 boxes one unit out along 0, 90, 180 and 270 degrees. Zone 4 is
			// a 2.2 box on the tower itself. Each TrapTrigger points back at the tower.
			Vector3 zone = i < 4 ? Quaternion.Euler(0, i * 90, 0) * new Vector3(0, 0, 1f) : Vector3.zero;
			GameObject area = Obj("TowerZone" + number + "_" + i, down + zone, tower);
			Box(area, i < 4 ? new Vector3(0.9f, 1, 0.9f) : new Vector3(2.2f, 1, 2.2f), Vector3.zero, true);
			area.AddComponent<TrapTrigger>().myTrapFather = tower;
			trap.trapColliders.Add(area);
		}
		trap.playerDetector = Obj("TowerDetector" + number, down, tower);
		// The detector's 1.4 box is larger than a side zone and smaller than the center one.
		Box(trap.playerDetector, new Vector3(1.4f, 1, 1.4f), Vector3.zero, true);
		trap.playerDetector.AddComponent<TrapAtkChange>().myTrapFather = tower;
		trap.rotSpeed = 90f;
		trap.trapMaxHP = 30;
		// The down point comes first, the same place 2 lower, then the up point at the place
		// itself.
		trap.towerPositions = new List<GameObject> { Obj("TowerDown" + number, place - new Vector3(0, 2, 0)), Obj("TowerUp" + number, place) };
		trap.fireSound = Sound("TowerFireSound" + number);
		trap.icePoisonSound = Sound("TowerIceSound" + number);
		return trap;
	}

	/// <summary>Weapon NN: owned when NN is 0, 3, 6 or 9; price, stats and maxima grow within a group.</summary>
	static GameObject WeaponPrefab (int number, Player player)
	{
		GameObject go = Obj("Weapon" + number.ToString("00"), Vector3.zero);
		go.tag = "Weapon";
		Box(go, new Vector3(0.25f, 0.25f, 0.25f), Vector3.zero, false);
		go.AddComponent<Renderer>();
		Weapon weapon = go.AddComponent<Weapon>();
		// rank is the place within a group of three, and number / 3 is the group. Weapon 5 is rank
		// 2 in group 1: price 150·2 + 50·1 = 350, damage 3 + 2 + 1 = 6, aspd 3, specialEffectValue
		// 3. Rank 0 weapons (0, 3, 6, 9) cost 0.
		int rank = number % 3;
		weapon.myNumber = number;
		weapon.myPrice = rank == 0 ? 0 : 150 * rank + 50 * (number / 3);
		weapon.myLevel = 1;
		weapon.damage = 3 + rank + number / 3;
		weapon.maxDamage = 13 + rank;
		// aspd falls with rank: 5, 4, 3.
		weapon.aspd = 3 + (2 - rank);
		weapon.maxAspd = 13;
		weapon.specialEffectValue = 1 + rank;
		weapon.maxSpecialEffectValue = 13;
		weapon.maMaterials = new List<Material>();
		// Ten skins, named like Weapon05Skin0 to Weapon05Skin9.
		for (int i = 0; i < 10; i++) weapon.maMaterials.Add(new Material { name = go.name + "Skin" + i });
		weapon.maParticles = new List<GameObject>();
		// maParticles follows this element order, each entry an empty child of the weapon.
		string[] elements = { "Fire", "Ice", "Poison", "Hex", "LifeSteal" };
		for (int i = 0; i < 5; i++) weapon.maParticles.Add(Obj(go.name + elements[i] + "Particle", Vector3.zero, go));
		// Every weapon shares the player's fire prefab, so BuildPlayer must run first.
		weapon.firePart = player.fireParticle;
		weapon.weaponSmoke = SmokePrefab(go.name + "Smoke");
		return Host.RegisterPrefab(go.name, go);
	}

	/// <summary>A potion, on the shelf or in the hand: its tag, box, renderer and the Weapon that is a pot.</summary>
	static Weapon Potion (GameObject go, int number)
	{
		go.tag = "Potion";
		Box(go, new Vector3(0.15f, 0.15f, 0.15f), Vector3.zero, false);
		go.AddComponent<Renderer>();
		Weapon weapon = go.AddComponent<Weapon>();
		weapon.iAmAPot = true;
		weapon.myNumber = number;
		weapon.maMaterials = new List<Material>();
		weapon.maParticles = new List<GameObject>();
		return weapon;
	}

	/// <summary>Potion 00N: element N+1 (fire, ice, poison), thrown from the hand.</summary>
	static GameObject PotionPrefab (int number, GameObject player)
	{
		GameObject go = Obj("Potion" + number.ToString("000"), Vector3.zero);
		go.AddComponent<AudioSource>();
		go.AddComponent<PlaySound>().maSound = Clip("PotionSound");
		Weapon weapon = Potion(go, number);
		// Potion 0 gets effect 1, potion 1 effect 2, and potion 2 effect 3.
		weapon.weaponSpecialEffect = number + 1;
		weapon.damage = 2;
		weapon.aspd = 5;
		// The player object must already carry a Player whose fireParticle is set.
		weapon.firePart = player.GetComponent<Player>().fireParticle;
		weapon.weaponSmoke = SmokePrefab(go.name + "Smoke");
		return Host.RegisterPrefab(go.name, go);
	}

	static void BuildPrefabs ()
	{
		// One coin prefab is shared by the ten enemies and the five bosses; the hex models go to
		// the enemies only.
		GameObject coin = CoinPrefab();
		List<GameObject> hexModels = HexModels();
		for (int i = 1; i <= 10; i++) EnemyPrefab(i, coin, hexModels);
		for (int i = 1; i <= 5; i++) BossPrefab(i, coin);
		// "000" pads the numbers to Emoticon002, Emoticon003 and Emoticon007, each an empty object
		// registered under its name.
		foreach (int emoticon in new[] { 2, 3, 7 }) Host.RegisterPrefab("Emoticon" + emoticon.ToString("000"), Obj("Emoticon" + emoticon.ToString("000"), Vector3.zero));
	}

	static void BuildShop (Shop shop, GameManager manager, GameObject shopObject, GameObject cameraObject, GameObject playerObject, GameObject ui, GameObject buttonSound)
	{
		// Most buttons send their message to the shop object.
		GameObject target = shopObject, managerObject = manager.gameObject;
		Player player = playerObject.GetComponent<Player>();
		shop.gameManager = manager;
		shop.myCam = cameraObject;
		shop.player = playerObject;
		shop.buttonSound = buttonSound;
		// The weapon camera and the weapon previews both sit 50 below the arena, with the camera 2
		// back from them.
		shop.weaponCam = Obj("WeaponCam", new Vector3(0, -50, -2));
		shop.weaponCam.AddComponent<Camera>();

		// The shelf: three slots in the shop view, the pages of weapons, the potions and the signs.
		shop.positions = new List<GameObject>();
		// Three slots across the shop view at x = -0.6, 0 and 0.6, parented to the shop.
		for (int i = 0; i < 3; i++) shop.positions.Add(Obj("ShelfSlot" + i, InView(-0.6f + 0.6f * i, -0.1f, 4), shopObject));
		shop.weaponList = new List<GameObject>();
		shop.weaponPosition = new List<GameObject>();
		// Weapons 0 to 11 each register a prefab and get a preview point, so index i of weaponList
		// matches index i of weaponPosition.
		for (int i = 0; i < 12; i++) {
			shop.weaponList.Add(WeaponPrefab(i, player));
			shop.weaponPosition.Add(Obj("WeaponPreview" + i, new Vector3(0, -50, 0)));
		}
		shop.potList = new List<GameObject>();
		// Each potion number registers a prefab and gets a plain shelf copy, at x = -0.9, -0.6 and
		// -0.3 in the view. The copy has only what Potion adds.
		for (int i = 0; i < 3; i++) {
			PotionPrefab(i, playerObject);
			GameObject shelfPot = Obj("ShelfPotion" + i, InView(-0.9f + 0.3f * i, -0.4f, 4), shopObject);
			Potion(shelfPot, i);
			shop.potList.Add(shelfPot);
		}
		shop.signList = new List<GameObject>();
		shop.signParticle = new List<GameObject>();
		// Five signs run across the top of the view, x from -1.2 to 1.2. Only the first four get a
		// particle point, 0.3 above the sign.
		for (int i = 0; i < 5; i++) {
			GameObject sign = Obj("ShopSign" + i, InView(-1.2f + 0.6f * i, 0.7f, 4));
			MakeSign(sign, i);
			shop.signList.Add(sign);
			if (i < 4) shop.signParticle.Add(Obj("ShopSignParticle" + i, sign.transform.position + new Vector3(0, 0.3f, 0)));
		}
		// Two more signs outside the shop view reuse numbers 1 and 2 and are not added to
		// signList.
		MakeSign(Obj("WahSign", new Vector3(-1.3f, 0.2f, 1.5f)), 1);
		MakeSign(Obj("AchievementsSign", new Vector3(-0.5f, 0.2f, 1.5f)), 2);
		shop.newHand = Sprite("PotionHintHand", ui);
		shop.newHandSon = Obj("PotionHintFinger", ui.transform.position, shop.newHand);
		shop.newHandRef = Obj("PotionHintTarget", ui.transform.position + new Vector3(0, -0.2f, 0), shop.newHand);
		shop.elementParticleWarning = Particles("ElementHint", ui);
		shop.elementSurvivalWarning = new List<ParticleSystem> { Particles("SurvivalHint0", ui), Particles("SurvivalHint1", ui) };

		// The play screen.
		GameObject play = Obj("PlayPanel", ui.transform.position, ui);
		shop.playPanel = play;
		shop.playButton = Button("PlayTheGame", play, target, "PlayTheGame");
		shop.soundButtons = new List<GameObject> { Button("SoundOnButton", play, target, "SoundIsActive"), Button("SoundOffButton", play, target, "SoundIsActive") };
		shop.wahSprite = Sprite("WahSprite", play);
		shop.slideLabel = Label("SlideLabel", "Slide to the shop", play.transform.position, play).gameObject;
		shop.slideToShopSprite = Fill("SlideHint", play);
		shop.storySprite = Button("StoryToSurvival", play, target, "StoryToSurvival");
		shop.survivalSprite = Button("SurvivalToStory", play, target, "SurvivalToStory");
		shop.recordType = Label("RecordType", "", play.transform.position, play);
		shop.recordValue = Label("RecordValue", "", play.transform.position, play);
		// The wave buttons send NextWave and BackWave to the manager, not to the shop.
		shop.waveButtons = new List<GameObject> { Button("NextWave", play, managerObject, "NextWave"), Button("BackWave", play, managerObject, "BackWave") };
		Button("ExitTheGame", play, target, "ExitTheGame");
		BuildLanguages(play);
		GameObject notice = Obj("NewAchievementNotice", ui.transform.position, ui);
		shop.achievementsPanel = notice;
		Label("NewAchievementLabel", "New achievement!", notice.transform.position, notice);

		// The achievements window.
		GameObject achievements = Obj("AchievementsWindow", ui.transform.position, ui);
		shop.achievementPanel = achievements;
		shop.achievName = Label("AchievName", "", achievements.transform.position, achievements);
		shop.achievDescription = Label("AchievDescription", "", achievements.transform.position, achievements);
		shop.achievQtt = Label("AchievProgress", "", achievements.transform.position, achievements);
		shop.achievNumberLabel = Label("AchievNumber", "", achievements.transform.position, achievements);
		// achievIconsList holds 25 icons at indexes 0 to 24, then the ring at 25 and its fill at
		// 26.
		shop.achievIconsList = Sprites("AchievIcon", 25, achievements);
		shop.achievIconsList.Add(Sprite("AchievRing", achievements));
		shop.achievIconsList.Add(Fill("AchievRingFill", achievements).gameObject);
		Button("NextAchiev", achievements, target, "NextAchiev");
		Button("BackAchiev", achievements, target, "BackAchiev");
		Button("CloseAchievWindow", achievements, target, "CloseAchievWindow");
		// The window is switched off, together with all its children, only after they are built.
		achievements.SetActiveRecursively(false);

		// The window over the shelf: the weapon panel and its dialogs, and the potion panel.
		GameObject overall = Obj("ShopWindow", ui.transform.position, ui);
		shop.overallPanel = overall;
		Button("WeaponPanelOff", overall, target, "WeaponPanelOff");
		shop.goldTotal = Label("GoldTotal", "", overall.transform.position, overall);
		BuildWeaponPanel(shop, overall, target);
		BuildPotionPanel(shop, overall, target);
	}

	static void MakeSign (GameObject sign, int number)
	{
		sign.tag = "Sign";
		Box(sign, new Vector3(0.3f, 0.3f, 0.1f), Vector3.zero, false);
		sign.AddComponent<Sign>().signNumber = number;
	}

	/// <summary>The language popup over Localization's languages, each a TextAsset named after its language.</summary>
	static void BuildLanguages (GameObject play)
	{
		Localization localization = Obj("Localization", Vector3.zero).AddComponent<Localization>();
		string[] names = { "English", "Portuguese", "French" };
		localization.languages = new TextAsset[names.Length];
		// Each TextAsset is named after its language, in the order English, Portuguese, French.
		for (int i = 0; i < names.Length; i++) localization.languages[i] = new TextAsset { name = names[i] };
		GameObject popup = Sprite("LanguagePopup", play);
		popup.AddComponent<BoxCollider>();
		popup.AddComponent<UIPopupList>();
		popup.AddComponent<LanguageSelection>();
	}

	static void BuildWeaponPanel (Shop shop, GameObject overall, GameObject target)
	{
		GameObject panel = Obj("WeaponPanel", overall.transform.position, overall);
		shop.weaponPanel = panel;
		shop.weaponName = Label("WeaponName", "", panel.transform.position, panel);
		shop.weaponLvl = Label("WeaponLevel", "", panel.transform.position, panel);
		shop.seLabel = Label("ElementName", "", panel.transform.position, panel);
		// Fourteen stars for each of attack, speed and element.
		shop.atkStars = Sprites("AttackStar", 14, panel);
		shop.aspdStars = Sprites("SpeedStar", 14, panel);
		shop.seStars = Sprites("ElementStar", 14, panel);
		shop.seIcons = Sprites("ElementIcon", 6, panel);
		shop.buyButtonPanel = Obj("BuyButtonPanel", panel.transform.position, panel);
		Button("BuyWeapon", shop.buyButtonPanel, target, "BuyWeapon");
		shop.equipButton = Button("EquipWeapon", panel, target, "EquipWeapon");
		shop.equipButton2 = Button("EquipWeaponMax", panel, target, "EquipWeapon");
		shop.upgradeButton = Button("ConfirmUpgrade", panel, target, "ConfirmUpgrade");
		Button("ChooseYourDestiny", panel, target, "ChooseYourDestiny");
		// A mixed list, in this order: the two skin buttons, the price tag, the price label's
		// object and the skin frame.
		shop.changeTextureButtons = new List<GameObject> {
			Button("BackWeapon", panel, target, "BackWeapon"), Button("NextWeapon", panel, target, "NextWeapon"),
			Sprite("PriceTag", panel), Label("WeaponPrice", "", panel.transform.position, panel).gameObject, Sprite("SkinFrame", panel)
		};

		GameObject question = Obj("BuyQuestion", panel.transform.position, panel);
		shop.questionPanel = question;
		shop.questionLabel = Label("BuyQuestionText", "", question.transform.position, question);
		shop.questionLabel2 = Label("BuyQuestionPrice", "", question.transform.position, question);
		shop.buyButtonPanel2 = Obj("BuyConfirmPanel", question.transform.position, question);
		// weaponBought is kept so that its collider can go into buttonColliders.
		GameObject weaponBought = Button("WeaponBought", shop.buyButtonPanel2, target, "WeaponBought");
		Button("CloseQuestion", question, target, "CloseQuestion");

		GameObject upgrade = Obj("UpgradePanel", panel.transform.position, panel);
		shop.upgradePanel1 = upgrade;
		shop.upgradeCost = Label("UpgradeCost", "", upgrade.transform.position, upgrade);
		shop.weaponLvlLabel = Label("UpgradeLevel", "", upgrade.transform.position, upgrade);
		shop.upgradeSprites = new List<GameObject> {
			Button("AtkUpgrade", upgrade, target, "AtkUpgrade"), Button("AspdUpgrade", upgrade, target, "AspdUpgrade"), Button("SEUpgrade", upgrade, target, "SEUpgrade"),
			Sprite("AtkChosen", upgrade), Sprite("AspdChosen", upgrade), Sprite("SEChosen", upgrade),
			Sprite("AtkMaxed", upgrade), Sprite("AspdMaxed", upgrade), Sprite("SEMaxed", upgrade)
		};
		shop.upgradeOkButton = Button("UpgradeConfirmed", upgrade, target, "UpgradeConfirmed");
		Button("CloseUpgrade", upgrade, target, "CloseUpgrade");

		GameObject warning = Obj("UpgradeWarning", panel.transform.position, panel);
		shop.upgradeWarningPanel = warning;
		shop.titleLabel = Label("WarningTitle", "", warning.transform.position, warning);
		shop.warningLabel = Label("WarningText", "", warning.transform.position, warning);
		shop.costWarningLabel = Label("WarningCost", "", warning.transform.position, warning);
		shop.warningSESprites = Sprites("NewElementIcon", 5, warning);
		Button("CloseUpgradeWarning", warning, target, "CloseUpgradeWarning");

		GameObject element = Obj("ElementPanel", panel.transform.position, panel);
		shop.elementPanel = element;
		shop.seChoice = new List<GameObject>();
		// Six element buttons, from Nothing to LS, each sending its own name (the choice plus
		// IsMaChoice).
		foreach (string choice in new[] { "Nothing", "Fire", "Ice", "Poison", "Hex", "LS" }) shop.seChoice.Add(Button(choice + "IsMaChoice", element, target, choice + "IsMaChoice"));

		GameObject equip = Obj("EquipPanel", panel.transform.position, panel);
		shop.equipPanel = equip;
		Button("Slot1", equip, target, "Slot1");
		Button("Slot2", equip, target, "Slot2");
		// The two slot marks come first, then the OkLetsEquip button.
		shop.equipPseudoButtons = new List<GameObject> { Sprite("Slot1Mark", equip), Sprite("Slot2Mark", equip), Button("OkLetsEquip", equip, target, "OkLetsEquip") };
		Button("CloseEquipPanel", equip, target, "CloseEquipPanel");

		// Slot 0 is left null for BuildPotionPanel to fill; slot 1 is the buy confirmation and
		// slot 2 the upgrade confirmation. This list is created here, so BuildWeaponPanel must run
		// before BuildPotionPanel.
		shop.buttonColliders = new List<Collider> { null, weaponBought.GetComponent<Collider>(), shop.upgradeOkButton.GetComponent<Collider>() };
	}

	static void BuildPotionPanel (Shop shop, GameObject overall, GameObject target)
	{
		GameObject panel = Obj("PotionPanel", overall.transform.position, overall);
		shop.potPanel = panel;
		shop.potAmmountLabel = Labels("PotionCount", 3, panel);
		shop.equipSprites = Sprites("PotionEquipped", 3, panel);
		// The fire, ice, poison order matches potion numbers 0 to 2.
		shop.equipPotButton = new List<GameObject> {
			Button("EquipFirePot", panel, target, "EquipFirePot"), Button("EquipIcePot", panel, target, "EquipIcePot"), Button("EquipPoisonPot", panel, target, "EquipPoisonPot")
		};
		Button("MoreFirePot", panel, target, "MoreFirePot");
		Button("MoreIcePot", panel, target, "MoreIcePot");
		Button("MorePoisonPot", panel, target, "MorePoisonPot");
		// Three buy panels, each paired with its own sold-out sprite.
		shop.buySurvivalPanel = Obj("BuySurvivalPanel", panel.transform.position, panel);
		Button("BuySurvivor", shop.buySurvivalPanel, target, "BuySurvivor");
		shop.survivalSoldOut = Sprite("SurvivalSoldOut", panel);
		shop.buyBerserkPanel = Obj("BuyBerserkPanel", panel.transform.position, panel);
		Button("BuyBerserk", shop.buyBerserkPanel, target, "BuyBerserk");
		shop.berserkSoldOut = Sprite("BerserkSoldOut", panel);
		shop.buyLifePanel = Obj("BuyLifePanel", panel.transform.position, panel);
		Button("BuyLife", shop.buyLifePanel, target, "BuyLife");
		shop.lifeSoldOut = Sprite("LifeSoldOut", panel);

		GameObject question = Obj("PotionQuestion", panel.transform.position, panel);
		shop.potQuestionPanel = question;
		shop.potQuestionSprites = Sprites("PotionQuestionItem", 6, question);
		shop.potQuestionLabel = Label("PotionQuestionText", "", question.transform.position, question);
		shop.potPriceLabel = Label("PotionQuestionPrice", "", question.transform.position, question);
		shop.buyPotButton = Button("SaleConfirmed", question, target, "SaleConfirmed");
		shop.buyPotButtonBackground = Sprite("SaleConfirmedBackground", question);
		shop.buyPotOtherBackground = Sprite("PotionQuestionBackground", question);
		Button("ClosePotQuestion", question, target, "ClosePotQuestion");
		// Fills the slot that BuildWeaponPanel left null with the potion sale button's collider.
		shop.buttonColliders[0] = shop.buyPotButton.GetComponent<Collider>();
	}
}
