// The fight's prefabs in DemoJogo: the ten enemies with their own scripts, their spits, the coin,
// the death particles and the hex models. Each enemy is a root (maPapa) that walks, with the body
// (tag Enemy) under it; the clips carry the events whose handlers the scripts hold.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	/// <summary>What differs between the enemies: hit points, armour, speed, reach, strike and status.</summary>
	struct EnemyKind
	{
		/// <summary>
		/// One row of EnemyKinds per enemy number. EnemyPrefab copies speed and reach into Enemy,
		/// and damage, status and statusValue into the attack collider's EnemyWeapon. atkSpecific
		/// also sets defaultAI.
		/// </summary>
		public float hitPoints, armour, speed, reach, damage, status, statusValue;
		public int atkSpecific;
		public bool deathAnimation;

		/// <summary>
		/// status and statusValue default to 0. Only the fifth, seventh and ninth rows pass them,
		/// so only those enemies' weapons get a nonzero status number.
		/// </summary>
		public EnemyKind (float hitPoints, float armour, float speed, float reach, float damage, int atkSpecific, bool deathAnimation, float status = 0, float statusValue = 0)
		{
			this.hitPoints = hitPoints;
			this.armour = armour;
			this.speed = speed;
			this.reach = reach;
			this.damage = damage;
			this.atkSpecific = atkSpecific;
			this.deathAnimation = deathAnimation;
			this.status = status;
			this.statusValue = statusValue;
		}
	}

	/// <summary>
	/// Indexed by enemy number minus one, so Enemy001 reads the first row and Enemy010 the last.
	/// For example, the fourth row gives Enemy004 18 hit points, armour 1, speed 0.5, reach 0.5,
	/// damage 3 and atkSpecific 2. The first row is the only one with atkSpecific 1 and
	/// deathAnimation false.
	/// </summary>
	static readonly EnemyKind[] EnemyKinds = {
		new EnemyKind(10, 0, 0.6f, 0.5f, 2, 1, false),
		new EnemyKind(12, 0, 0.5f, 2.5f, 2, 0, true),
		new EnemyKind(15, 1, 0.6f, 0.5f, 2, 0, true),
		new EnemyKind(18, 1, 0.5f, 0.5f, 3, 2, true),
		new EnemyKind(15, 2, 1f, 0.5f, 3, 0, true, 1, 1),
		new EnemyKind(20, 2, 0.8f, 0.5f, 4, 2, true),
		new EnemyKind(25, 3, 0.5f, 0.5f, 3, 0, true, 2, 0),
		new EnemyKind(22, 2, 0.6f, 2.5f, 3, 0, true),
		new EnemyKind(30, 4, 0.4f, 0.6f, 4, 2, true, 3, 1),
		new EnemyKind(35, 4, 0.5f, 1.5f, 5, 0, true)
	};

	/// <summary>
	/// Builds a prefab that plays the clip named after it plus "Sound", so "CoinSound" plays a clip
	/// named "CoinSoundSound". Its SelfDestruct time is set to life. EnemyPrefab keeps only its
	/// ParticleSystem, while CoinPrefab and the slime keep the object itself.
	/// </summary>
	static GameObject EffectPrefab (string name, float life)
	{
		GameObject go = Host.MakePrefab(Obj(name, Vector3.zero));
		go.AddComponent<ParticleSystem>();
		go.AddComponent<AudioSource>();
		PlaySound sound = go.AddComponent<PlaySound>();
		sound.maSound = Clip(name + "Sound");
		sound.maVolume = 1f;
		sound.waitTime = 0.01f;
		go.AddComponent<SelfDestruct>().time = life;
		return go;
	}

	/// <summary>A projectile: a trigger with a rigidbody that the force launches along its facing.</summary>
	static GameObject ShotPrefab (string name, float damage, float force)
	{
		// The trigger box is 0.15 on each side and centred on the shot. PlaySound gets only its
		// clip here, so its volume and wait stay as the component sets them.
		GameObject go = Host.MakePrefab(Obj(name, Vector3.zero));
		Box(go, new Vector3(0.15f, 0.15f, 0.15f), Vector3.zero, true);
		go.AddComponent<Rigidbody>();
		go.AddComponent<AudioSource>();
		go.AddComponent<PlaySound>().maSound = Clip(name + "Sound");
		EnemyWeapon shot = go.AddComponent<EnemyWeapon>();
		shot.damage = damage;
		// isRanged and isOneTime set this weapon apart from the melee attack collider built in
		// EnemyPrefab, which sets neither.
		shot.isRanged = true;
		shot.isOneTime = true;
		shot.shotForce = force;
		return go;
	}

	/// <summary>
	/// The coin is worth 5 and carries its own sound effect, which lasts one second.
	/// </summary>
	static GameObject CoinPrefab ()
	{
		GameObject go = Host.MakePrefab(Obj("Coin", Vector3.zero));
		Box(go, new Vector3(0.25f, 0.3f, 0.25f), Vector3.zero, true);
		Coin coin = go.AddComponent<Coin>();
		coin.coinValue = 5;
		coin.coinSound = EffectPrefab("CoinSound", 1f);
		return go;
	}

	/// <summary>
	/// Six empty prefabs named HexModel0 to HexModel5. Every Hex built from the same list shares
	/// these models.
	/// </summary>
	static List<GameObject> HexModels ()
	{
		List<GameObject> models = new List<GameObject>();
		for (int i = 0; i < 6; i++) models.Add(Host.MakePrefab(Obj("HexModel" + i, Vector3.zero)));
		return models;
	}

	/// <summary>The attack clips: melee ones open and close the attack collider, the others fire their handler.</summary>
	static AnimationClip AttackClip (int number, string name)
	{
		// The attack clips of enemies 2 and 8 fire their handler at half the clip. Those of 5 and
		// 7 wrap the AtkAnimation to AtkAnimationOff window (0.4 to 0.6) in trail or particle
		// events. Enemy 10's clip lasts 2.6 seconds, with the collider open from 0.3 to 1.4
		// between MoveAttack and MoveReverse.
		switch (number) {
		case 2: return AnimClip(name, 1f, false, "AtkWorm", 0.5f, "AtkDone", 0.95f);
		case 5: return AnimClip(name, 1f, false, "TrailActivate", 0.3f, "AtkAnimation", 0.4f, "AtkAnimationOff", 0.6f, "TrailDeactivate", 0.7f, "AtkDone", 0.95f);
		case 7: return AnimClip(name, 1f, false, "AttackParticleOn", 0.3f, "AtkAnimation", 0.4f, "AtkAnimationOff", 0.6f, "AttackParticleOff", 0.7f, "AtkDone", 0.95f);
		case 8: return AnimClip(name, 1f, false, "SpiderAttack", 0.5f, "AtkDone", 0.95f);
		case 10: return AnimClip(name, 2.6f, false, "MoveAttack", 0.2f, "AtkAnimation", 0.3f, "AtkAnimationOff", 1.4f, "MoveReverse", 1.6f, "AtkDone", 2.5f);
		default:
			// Enemies 1, 3, 4, 6 and 9 land here. Only their second clip opens with
			// StopStopMoveStopMove at 0, calls MoveStopMoveStopMove at 0.9 and ends with
			// ForcedIdle at 0.98, after AtkDone.
			if (name == "attack2") return AnimClip(name, 1f, false, "StopStopMoveStopMove", 0f, "AtkAnimation", 0.4f, "AtkAnimationOff", 0.6f, "MoveStopMoveStopMove", 0.9f, "AtkDone", 0.95f, "ForcedIdle", 0.98f);
			return AnimClip(name, 1f, false, "AtkAnimation", 0.4f, "AtkAnimationOff", 0.6f, "AtkDone", 0.95f);
		}
	}

	/// <summary>
	/// number must be 1 to 10, because EnemyKinds has ten rows and number - 1 indexes it directly.
	/// </summary>
	static GameObject EnemyPrefab (int number, GameObject coin, List<GameObject> hexModels)
	{
		EnemyKind kind = EnemyKinds[number - 1];
		// The number is padded to three digits, so 7 gives "Enemy007"; every child's name starts
		// with it.
		string name = "Enemy" + number.ToString("000");
		GameObject root = Obj(name, Vector3.zero);
		// The Bapho's lunge moves a part of its own, so that the lunge points stay with the root.
		GameObject lunge = number == 10 ? Obj(name + "Lunge", Vector3.zero, root) : root;
		GameObject body = Obj(name + "Body", new Vector3(0, 0.15f, 0), lunge);
		body.tag = "Enemy";
		// The body's box is built with false, while the shots, coin and attack collider pass true
		// for their trigger boxes.
		Box(body, new Vector3(0.3f, 0.3f, 0.3f), Vector3.zero, false);
		// Every enemy gets the same walk, idle and death clips; only the two attack clips depend
		// on the number. The death clip calls TellHimImDead at 0.1 seconds.
		Clips(body, AnimClip("walk", 1f, true), AnimClip("idle", 1f, true), AttackClip(number, "attack"), AttackClip(number, "attack2"),
			AnimClip("death", 1f, false, "TellHimImDead", 0.1f));
		Enemy enemy = body.AddComponent<Enemy>();
		enemy.maPapa = root;
		enemy.myWalkSpeed = kind.speed;
		enemy.playerDistance = kind.reach;
		// The prefab is built at the origin, so the body sits at (0, 0.15, 0). Markers placed at
		// its position, like this one, start there; the ray start is 0.2 further along z.
		enemy.protectionMovePlayer = Obj(name + "Protection", body.transform.position, body);
		enemy.raycastStartPosition = Obj(name + "RayStart", body.transform.position + new Vector3(0, 0, 0.2f), body);
		enemy.coin = coin;
		enemy.stopMoveStopMove = true;
		enemy.timeBetweenAtk = 4f;
		enemy.totalHitPoints = kind.hitPoints;
		enemy.naturalArmor = kind.armour;
		enemy.deathParticle = EffectPrefab(name + "Death", 1f).GetComponent<ParticleSystem>();
		enemy.damagePS = Particles(name + "Damage", body);
		enemy.deathPSReference = Obj(name + "DeathReference", body.transform.position, body);
		enemy.haveDeathAnimation = kind.deathAnimation;
		// Enemies with a death animation wait 1 second and the others 0.5; in EnemyKinds only
		// Enemy001 gets 0.5.
		enemy.deathTime = kind.deathAnimation ? 1f : 0.5f;
		enemy.scaleHit = 0.1f;
		enemy.iceIceBaby = Obj(name + "Ice", body.transform.position, body);
		enemy.iceBreak = Particles(name + "IceBreak", body);
		enemy.iceBreak.gameObject.AddComponent<AudioSource>();
		enemy.iceBreak.gameObject.AddComponent<PlaySound>().maSound = Clip("IceBreakSound");
		// The ice shards hang under the ice object, not directly under the body.
		enemy.iceParticles = new List<ParticleSystem> { Particles(name + "IceShards", enemy.iceIceBaby) };
		GameObject hex = Obj(name + "Hex", body.transform.position, body);
		hex.AddComponent<Hex>().maHex = hexModels;
		enemy.hexHexBaby = hex;
		enemy.poisonPoisonBaby = Particles(name + "Poison", body);
		enemy.smokeHex = Particles(name + "HexSmoke", body);
		// defaultAI is false only where atkSpecific is 1, which in EnemyKinds is only the first
		// enemy.
		enemy.defaultAI = kind.atkSpecific != 1;
		enemy.walkAnimationSpeed = 1f;
		enemy.atkSpecific = kind.atkSpecific;
		// The melee collider sits 0.3 ahead of the body along z, at (0, 0.15, 0.3), with a 0.3
		// trigger box.
		GameObject attack = Obj(name + "Attack", body.transform.position + new Vector3(0, 0, 0.3f), body);
		Box(attack, new Vector3(0.3f, 0.3f, 0.3f), Vector3.zero, true);
		EnemyWeapon weapon = attack.AddComponent<EnemyWeapon>();
		weapon.damage = kind.damage;
		weapon.statusNumber = kind.status;
		weapon.effectValue = kind.statusValue;
		enemy.attackCollider = attack;

		// The spits of enemies 2 and 8 start from this marker, 0.1 above and 0.2 ahead of the
		// body.
		GameObject shotReference = Obj(name + "ShotReference", body.transform.position + new Vector3(0, 0.1f, 0.2f), body);
		// Numbers 3, 4, 6 and 9 match no case and add no script beyond Enemy and its weapon.
		switch (number) {
		case 1:
			Enemy01_Slime slime = body.AddComponent<Enemy01_Slime>();
			slime.damageExplosion = EffectPrefab("SlimeExplosion", 1f);
			slime.deathPSReference = enemy.deathPSReference;
			break;
		case 2:
			Enemy02_Worm worm = body.AddComponent<Enemy02_Worm>();
			// Each worm or spider builds its own spit prefab with that kind's damage, so the spit
			// hits as hard as the melee strike. Its force is 150.
			worm.spit = ShotPrefab("WormSpit", kind.damage, 150);
			worm.spitReference = shotReference;
			break;
		case 5:
			EnemyTrail trail = body.AddComponent<EnemyTrail>();
			trail.trailList = new List<TrailRenderer> { Obj(name + "Trail", body.transform.position, body).AddComponent<TrailRenderer>() };
			break;
		case 7:
			body.AddComponent<EnemyParticle>().attackParticle = Particles(name + "AttackParticle", body);
			break;
		case 8:
			Enemy08_Spider spider = body.AddComponent<Enemy08_Spider>();
			spider.spiderSpit = ShotPrefab("SpiderSpit", kind.damage, 150);
			spider.spiderSpitRef = shotReference;
			break;
		case 10:
			Enemy10_Bapho bapho = body.AddComponent<Enemy10_Bapho>();
			// The Bapho's maPapa is the lunge part, while Enemy's maPapa stays the root. The lunge
			// runs between two root-level points 1 unit apart along z.
			bapho.maPapa = lunge;
			bapho.atkPointBegin = Obj(name + "LungeStart", root.transform.position, root);
			bapho.atkPointEnd = Obj(name + "LungeEnd", root.transform.position + new Vector3(0, 0, 1f), root);
			break;
		}
		// The root, not the body, is registered under the padded name.
		return Host.RegisterPrefab(name, root);
	}
}
