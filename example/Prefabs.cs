// The placeholder prefabs the host registers for Resources.Load: engine content with no art, each with
// only the components and children that the game's code looks up.
using System;
using UnityEngine;

public static class Prefabs
{
	static bool s_Registered;

	public static void RegisterSounds()
	{
		if (StandIn.resourcesPath == null || Resources.Load("Sounds/BGM/BGM_001") != null) return;
		foreach (string bgm in new[] { "BGM_001", "BGM_002", "BGM_003", "BGM_004", "BGM_005", "BGM_006", "BGM_007" })
			StandIn.RegisterAsset("Sounds/BGM/" + bgm, Scenes.Tree(bgm + ": AudioSource"));
		GameObject se = Scenes.Tree("SE");
		for (int i = 1; i <= 30; i++) Scenes.Tree(string.Format("SE_{0:D3}: AudioSource", i)).transform.parent = se.transform;
		StandIn.RegisterAsset("Sounds/SE", se);
	}

	public static void RegisterAll()
	{
		RegisterSounds();
		if (s_Registered) return;
		s_Registered = true;
		// The player's models, one a fighter type, each with its guns.
		foreach (string kuma in Enum.GetNames(typeof(Player.PlayerModels))) {
			GameObject model = Scenes.Tree(kuma);
			for (int gun = 0; gun < 7; gun++) {
				GameObject g = Scenes.Tree("gun" + gun + ": AGun");
				g.transform.parent = model.transform;
				Scenes.Set(g.GetComponent<AGun>(), "gunNum", gun);
			}
			StandIn.RegisterAsset("Player/" + kuma, model);
		}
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
