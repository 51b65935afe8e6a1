// The five bosses of DemoJogo: Enemy with amIABoss and each boss's own script, with the clips
// whose events call that script's attacks, sounds and death effects.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	/// <summary>
	/// Builds a child at the parent's position plus offset, with a trigger box (Box also moves it
	/// to layer 2) and an EnemyWeapon holding the given damage. BossPrefab makes every boss hitbox
	/// with it.
	/// </summary>
	static GameObject Trigger (string name, GameObject parent, Vector3 offset, Vector3 size, float damage)
	{
		GameObject go = Obj(name, parent.transform.position + offset, parent);
		Box(go, size, Vector3.zero, true);
		go.AddComponent<EnemyWeapon>().damage = damage;
		return go;
	}

	/// <summary>
	/// Makes a prefab that plays its own clip, named from the object's name plus "Sound", so
	/// "VomitPlane" plays "VomitPlaneSound". Bosses 1, 2 and 5 each get one such plane.
	/// </summary>
	static GameObject PlanePrefab (string name)
	{
		GameObject go = Host.MakePrefab(Obj(name, Vector3.zero));
		go.AddComponent<AudioSource>();
		go.AddComponent<PlaySound>().maSound = Clip(name + "Sound");
		return go;
	}

	/// <summary>Boss NN: its clips carry the events that the boss script holds.</summary>
	static GameObject BossPrefab (int number, GameObject coin)
	{
		// The "00" format pads the number, so boss 3 is "Boss03"; every child object and sound
		// below is named from this prefix.
		string name = "Boss" + number.ToString("00");
		GameObject root = Obj(name, Vector3.zero);
		// The body, 0.3 above the root, carries the tag, collider, Enemy, boss script and clips;
		// the root is only passed along as maPapa.
		GameObject body = Obj(name + "Body", new Vector3(0, 0.3f, 0), root);
		body.tag = "Enemy";
		Box(body, new Vector3(0.6f, 0.6f, 0.6f), Vector3.zero, false);
		Enemy enemy = body.AddComponent<Enemy>();
		enemy.amIABoss = true;
		enemy.maPapa = root;
		enemy.myWalkSpeed = 0.4f;
		// playerDistance is 2.5 for boss 5 and 0.8 for the rest.
		enemy.playerDistance = number == 5 ? 2.5f : 0.8f;
		enemy.protectionMovePlayer = Obj(name + "Protection", body.transform.position, body);
		enemy.raycastStartPosition = Obj(name + "RayStart", body.transform.position, body);
		enemy.coin = coin;
		enemy.stopMoveStopMove = true;
		enemy.timeBetweenAtk = 3f;
		// Hit points rise by 50 a boss: boss 1 has 150, boss 5 has 350.
		enemy.totalHitPoints = 100 + number * 50;
		enemy.naturalArmor = 2;
		enemy.deathParticle = EffectPrefab(name + "Death", 2f).GetComponent<ParticleSystem>();
		enemy.damagePS = Particles(name + "Damage", body);
		enemy.deathPSReference = Obj(name + "DeathReference", body.transform.position, body);
		enemy.haveDeathAnimation = true;
		enemy.deathTime = 2.5f;
		enemy.defaultAI = true;
		enemy.walkAnimationSpeed = 1f;
		enemy.atkSpecific = 2;
		// The first hitbox sits 0.5 ahead of the body and deals 4 plus the number, so 5 for boss 1
		// and 9 for boss 5.
		enemy.attackCollider = Trigger(name + "Attack", body, new Vector3(0, 0, 0.5f), new Vector3(0.5f, 0.5f, 0.5f), 4 + number);
		// Boss 5 gets no second hitbox. For bosses 1 to 4 it is larger, sits 0.7 ahead, deals 5
		// plus the number, and goes to the boss script as attack2Collider.
		GameObject attack2 = number == 5 ? null : Trigger(name + "Attack2", body, new Vector3(0, 0, 0.7f), new Vector3(0.8f, 0.5f, 0.8f), 5 + number);

		// Indexed by number minus 1, this holds the walk event for each boss. Boss 2's entry is
		// null, so its walk clip fires nothing.
		string[] walk = { "StepSound", null, "StepSound", "WingSound", "MoveSound" };
		string[] attack2Events;
		// Each case adds one boss script, fills its fields and sets attack2Events, the method
		// names the attack2 clip fires in order. Unity calls animation events by name on the
		// body's components, so a name with no matching method there has nothing to call.
		switch (number) {
		case 1:
			Boss1_Zumbi zumbi = body.AddComponent<Boss1_Zumbi>();
			zumbi.vomitPlane = PlanePrefab("VomitPlane");
			zumbi.vomitRef = Obj(name + "VomitRef", body.transform.position + new Vector3(0, -0.25f, 0.7f), body);
			zumbi.attack2Particle = Particles(name + "VomitParticle", body);
			zumbi.attack2Collider = attack2;
			zumbi.stepSound = Sound(name + "StepSound", body);
			zumbi.atkSound = Sound(name + "AttackSound", body);
			zumbi.deathSound = Sound(name + "DeathSound", body);
			zumbi.deathSound2 = Sound(name + "DeathSound2", body);
			zumbi.argSound = Sound(name + "ArgSound", body);
			attack2Events = new[] { "Attack2Particle", "VomitPlane", "DisableColliderAtk2" };
			break;
		case 2:
			Boss2_Skeleton skeleton = body.AddComponent<Boss2_Skeleton>();
			skeleton.attack2Collider = attack2;
			skeleton.atk2Plane = PlanePrefab("BrokenFloorPlane");
			skeleton.atk2PlaneRef = Obj(name + "PlaneRef", body.transform.position + new Vector3(0, -0.3f, 0.7f), body);
			skeleton.atkSound = Sound(name + "AttackSound", body);
			skeleton.atk1Sound = Sound(name + "Attack1Sound", body);
			skeleton.deathSound = Sound(name + "DeathSound", body);
			attack2Events = new[] { "Atk1Sound2", "EnableColliderAtk2", "EnableDestroyedPlane", "DisableColliderAtk2" };
			break;
		case 3:
			Boss3_Anubis anubis = body.AddComponent<Boss3_Anubis>();
			anubis.attack2Collider = attack2;
			anubis.attackSound = Sound(name + "AttackSound", body);
			anubis.stepSound = Sound(name + "StepSound", body);
			anubis.deathSound = Sound(name + "DeathSound", body);
			attack2Events = new[] { "AttackSound", "EnableColliderAtk2", "StepSound", "DisableColliderAtk2" };
			break;
		case 4:
			Boss4_Death death = body.AddComponent<Boss4_Death>();
			death.attack2Collider = attack2;
			death.atk1Trail = Obj(name + "Trail", body.transform.position, body).AddComponent<TrailRenderer>();
			death.wingSound = Sound(name + "WingSound", body);
			death.atkSound = Sound(name + "AttackSound", body);
			attack2Events = new[] { "AtkTrailOn", "EnableColliderAtk2", "AttackSound", "DisableColliderAtk2", "AtkTrailOff" };
			break;
		// Any number other than 1 to 4 builds the demon; BuildPrefabs only passes 1 to 5.
		default:
			Boss5_Demon demon = body.AddComponent<Boss5_Demon>();
			demon.maPapa = root;
			demon.shotRef = Obj(name + "ShotRef", body.transform.position + new Vector3(0, 0, 0.5f), body);
			demon.fireball = ShotPrefab("Fireball", 6, 150);
			demon.deathPlane = PlanePrefab("HellPlane");
			demon.deathPlaneRef = Obj(name + "DeathPlaneRef", body.transform.position + new Vector3(0, -0.3f, 0), body);
			demon.hellParticle = EffectPrefab("HellParticle", 2f);
			demon.hellParticleRef = Obj(name + "HellRef", body.transform.position, body);
			demon.bodyParticle = Particles(name + "BodyParticle", body);
			demon.atk1Particle = Particles(name + "FireballParticle", body);
			demon.atkSound = Sound(name + "AttackSound", body);
			demon.moveSound = Sound(name + "MoveSound", body);
			attack2Events = new[] { "BodyParticleOn", "HellParticle", "AtkAnimation", "AtkAnimationOff", "BodyParticleOff" };
			break;
		}
		// Lays the events out as name, time pairs, 0.3 apart from 0.2, with AtkDone added last at
		// 1.9. Boss 1's three names give eight slots: Attack2Particle at 0.2, VomitPlane at 0.5,
		// DisableColliderAtk2 at 0.8, AtkDone at 1.9. Five names, the most here, end at 1.4,
		// inside the 2-second clip.
		object[] second = new object[attack2Events.Length * 2 + 2];
		for (int i = 0; i < attack2Events.Length; i++) {
			second[i * 2] = attack2Events[i];
			second[i * 2 + 1] = 0.2f + 0.3f * i;
		}
		second[second.Length - 2] = "AtkDone";
		second[second.Length - 1] = 1.9f;
		// In the 1-second attack clip, boss 5 fires its particle and fireball and the others
		// toggle AtkAnimation. Boss 2 plays Atk1Sound where the others play AttackSound. Every
		// variant ends with AtkDone at 0.95.
		object[] first = number == 5
			? new object[] { "Atk1Particle", 0.2f, "FireballAttack", 0.5f, "AttackSound", 0.5f, "AtkDone", 0.95f }
			: new object[] { number == 2 ? "Atk1Sound" : "AttackSound", 0.3f, "AtkAnimation", 0.4f, "AtkAnimationOff", 0.6f, "AtkDone", 0.95f };
		// In the death clip, boss 1 plays two sounds, bosses 2 and 3 one, boss 5 a sound and then
		// its plane, and boss 4 fires no events.
		object[] dying = number == 1 ? new object[] { "DeathSound", 0.2f, "DeathSound2", 1f } : number == 2 || number == 3 ? new object[] { "DeathSound", 0.2f }
			: number == 5 ? new object[] { "HellSound", 0.5f, "DeathPlane", 1.5f } : new object[0];
		// The step event fires at 0.5 in the looping 1-second walk; boss 2's null entry gives an
		// empty list.
		object[] walking = walk[number - 1] == null ? new object[0] : new object[] { walk[number - 1], 0.5f };
		// Idle repeats the walk events, except for boss 1, whose idle fires ArgSound at 0.9
		// instead. AnimClip unboxes each time with a float cast, so every time here must be a
		// float literal.
		Clips(body, AnimClip("walk", 1f, true, walking), AnimClip("idle", 1f, true, number == 1 ? new object[] { "ArgSound", 0.9f } : walking),
			AnimClip("attack", 1f, false, first), AnimClip("attack2", 2f, false, second), AnimClip("death", 2f, false, dying));
		return Host.RegisterPrefab(name, root);
	}
}
