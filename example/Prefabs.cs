// The placeholder prefabs the host registers for Resources.Load: engine content with no art, each with
// only the components and children that the game's code looks up.
using System;
using UnityEngine;

public static class Prefabs
{
	static bool s_Registered;

	public static void RegisterAll()
	{
		if (s_Registered) return;
		s_Registered = true;
		// The music and the sounds.
		for (int n = 1; n <= 10; n++) {
			string bgm = string.Format("BGM_{0:D3}", n);
			StandIn.RegisterAsset("Sounds/BGM/" + bgm, Scenes.Tree(bgm + ": AudioSource"));
		}
		GameObject se = Scenes.Tree("SE");
		foreach (int n in new[] { 15, 16, 18, 19, 20, 21, 22, 30, 31, 32, 33, 34, 35 })
			Scenes.Tree(string.Format("SE_{0:D3}: AudioSource", n)).transform.parent = se.transform;
		StandIn.RegisterAsset("Sounds/SE", se);
		// The player's models, one a fighter type, each with its seven guns.
		foreach (string kuma in Enum.GetNames(typeof(Player.PlayerModels))) {
			GameObject model = Scenes.Tree(kuma);
			// Small enough that the guns, which place themselves on the model, sit close to the ship.
			model.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
			for (int gun = 0; gun < 7; gun++) {
				GameObject g = Scenes.Tree("gun" + gun + ": AGun");
				g.transform.parent = model.transform;
				Scenes.Set(g.GetComponent<AGun>(), "gunNum", gun);
			}
			StandIn.RegisterAsset("Player/" + kuma, model);
		}
		// The sprite tables: one blank frame each, with the settings the sprite manager reads.
		var none = global::Sprite.Behavior.None;
		var loop = SpriteAnimation.AnimaCommand.Loop;
		foreach (string name in new[] { "shotP1", "shotP2", "shotW1", "shotW2", "shotL1", "shot00", "shot20" }) SpriteTable(name, 6, none, loop);
		foreach (string name in new[] { "lazer00Head", "lazer00Bottom", "lazer00Hit" }) SpriteTable(name, 0, none, loop);
		SpriteTable("disappear00", 0, none, SpriteAnimation.AnimaCommand.Finish);
		for (int i = 0; i < 6; i++) SpriteTable("honeyChip" + i, 8, global::Sprite.Behavior.HoneyChip, loop);
		SpriteTable("enemy00", 24, none, loop);
		SpriteTable("enemyLooker", 24, global::Sprite.Behavior.LookPlayer, loop);
		SpriteTable("enemyLookForward", 24, global::Sprite.Behavior.LookForward, loop);
		SpriteTable("enemySlowLooker", 24, global::Sprite.Behavior.SlowLookPlayer, loop);
		SpriteTable("enemyBossFlight", 100, global::Sprite.Behavior.FlightBoss, loop);
		SpriteTable("enemyBossGround", 100, global::Sprite.Behavior.GroundBoss, loop);
		foreach (string name in new[] { "bullet00", "bullet01", "bulletSpin0", "bulletOblong0", "bulletLook0", "bulletLook1", "bulletLook2", "bulletLook3", "bulletHopping5" })
			SpriteTable(name, 4, none, loop);
		foreach (string name in new[] { "bulletHopping6", "bulletHopping7", "bulletHopping8", "bulletHopping9" }) SpriteTable(name, 4, none, loop);
		foreach (string name in new[] { "eHoming00", "eHoming01", "eHoming02", "eHomingThunder0", "eHomingThunder2", "eHomingGoAndBack0",
			"eHomingGoAndBack1", "eHomingGoAndBack2", "eHomingGoAndBack3", "eHomingGoAndBack4", "eHomingGoAndBack5" })
			SpriteTable(name, 4, global::Sprite.Behavior.SlowLookPlayerAndGo, loop);
		foreach (string name in new[] { "lazer00Mid", "lazer01Mid", "boss03Lazer", "boss05Lazer" }) {
			SpriteLazer lazer = SpriteTable(name, 0, none, loop).AddComponent<SpriteLazer>();
			lazer.spCollider = 6;
			lazer.lazerLength = 32;
			lazer.maxLength = 600;
		}
		// The effects: each sounds once and is gone when its sound ends.
		foreach (string name in new[] { "Bomb", "FireLA", "FireSA", "FireSB", "Honey", "Kirakira" }) {
			GameObject effect = Scenes.Tree(name + ": AudioSource SEScript");
			effect.audio.clip = new AudioClip { name = name, length = 1f };
			StandIn.RegisterAsset("Effects/" + name, effect);
		}
		// The enemies' models, the bosses with their guns, and the maps with their forts.
		foreach (string name in new[] { "enemyBee01", "enemyBee02", "enemyScorpion01", "enemyTagame01" })
			StandIn.RegisterAsset("Enemys/" + name, Scenes.Tree(name + ": EnemyFighter"));
		Boss("enemyBoss01\n  all\n    ballet01: EnemyGun\n    ballet02: EnemyGun\n    ballet03: EnemyGun\n    laser01: EnemyGun");
		Boss("enemyBoss03\n  all_body01\n    Rarm_01\n      Rarm_02\n        Rarm_03\n          bullet01: EnemyGun\n    Larm_01\n      Larm_02\n        Larm_03\n          bullet02: EnemyGun\n" +
			"    tail01\n      tail02\n        laser01: EnemyGun");
		Boss("enemyBoss05\n  all\n    p_all\n      P04\n        bullet01: EnemyGun\n      P06\n        bullet02: EnemyGun\n      P03\n        bullet03: EnemyGun\n" +
			"      P05\n        bullet04: EnemyGun\n      P02\n        bullet05: EnemyGun\n      P01\n        bullet06: EnemyGun\n      laser01: EnemyGun");
		Boss("enemyBoss07\n  all\n    bullet01: EnemyGun\n    leg_l_01_2\n      leg_l_01_02\n        gun01\n          bullet02: EnemyGun\n" +
			"    leg_r_01_2\n      leg_r_01_02\n        gun02\n          bullet03: EnemyGun");
		Boss("enemyBoss08\n  all1\n    leg_l_01_3\n      leg_l_01_4\n        gunL\n          bullet01: EnemyGun\n    leg_r_01_3\n      leg_r_01_4\n        gunR\n          bullet02: EnemyGun");
		Map("map0\n  fort01: FortScript anim", 150, 760);
		// A crawler whose turret sits at the end of its segments, and a beetle with its body.
		Map("map1\n  gun01: MukadeScript anim\n    mukade_7\n      mukade_8\n        mukade_9\n          mukade_10\n            mukade_11\n" +
			"  gun02: TagameScript anim\n    body_01", 150, 780, 450, 780);
		Map("map2\n  base\n    fortA: FortScript anim\n    fortB: FortScript anim", 120, 720, 480, 720);
		Map("map3\n  fort01: FortScript anim\n  ground\n    fort02: FortScript anim\n    fort03: FortScript anim", 300, 820, 140, 600, 460, 600);
		Map("map4\n  fort01: FortScript anim\n  fort02: FortScript anim", 150, 800, 450, 800);
	}

	// The 3D world lies this far below the game plane (the 3D camera sits that much lower), so that
	// the ground bosses, held at world height 0, fight in the upper part of the field.
	public const float WorldBelowGame = 600;

	static GameObject SpriteTable(string name, float collider, global::Sprite.Behavior behavior, SpriteAnimation.AnimaCommand mode)
	{
		GameObject go = Scenes.Tree(name + ": r exSprite SpriteAnimation");
		Scenes.Set(go.GetComponent<exSprite>(), "width_", 16f);
		Scenes.Set(go.GetComponent<exSprite>(), "height_", 16f);
		SpriteAnimation anim = go.GetComponent<SpriteAnimation>();
		anim.spCollider = collider;
		anim.spriteBehavior = behavior;
		anim.animaMode = mode;
		StandIn.RegisterAsset("SpriteTable/" + name, go);
		return go;
	}

	// A boss with its Animation and EnemyFighter; its guns face away from the viewer, so that what they aim ahead goes down the screen.
	static void Boss(string tree)
	{
		GameObject boss = Scenes.Tree(tree);
		boss.AddComponent<EnemyFighter>();
		boss.AddComponent<Animation>();
		foreach (EnemyGun gun in boss.GetComponentsInChildren<EnemyGun>(true)) gun.transform.localRotation = Quaternion.Euler(0, 180, 0);
		StandIn.RegisterAsset("Enemys/Bosss/" + boss.name, boss);
	}

	// A map whose forts stand at these places of the game plane, in the order of the tree.
	static void Map(string tree, params float[] places)
	{
		GameObject map = Scenes.Tree(tree);
		FortScript[] forts = map.GetComponentsInChildren<FortScript>(true);
		for (int i = 0; i < forts.Length; i++) forts[i].transform.position = new Vector3(places[2 * i], places[2 * i + 1] - WorldBelowGame, 30);
		StandIn.RegisterAsset("Maps/" + map.name, map);
	}

	// A template that the game copies for its pooled sprites, with the named children.
	public static GameObject Template(string name, params string[] children)
	{
		GameObject go = Scenes.Tree(name + ": r");
		foreach (string child in children) Scenes.Tree(child + ": r").transform.parent = go.transform;
		StandIn.RegisterAsset("Templates/" + name, go);
		return go;
	}
}
