using System;
using System.Collections.Generic;
using UnityEngine;

// The characters in a level, as the tests share them: the level's layers and registry,
// the "MainChars/MainChar" prefab spawned and landed, pooled prefabs.
static class Players
{
	// a fresh bus of Master: the listeners of earlier tests' objects went with them
	public static void MasterRunning()
	{
		// Master's static bus is replaced, so calls no longer reach listeners of objects destroyed
		// by earlier tests.
		World.Set(typeof(Master), "_caller", new Caller());
	}

	// a level for the characters: the game's layers, a clean registry, Collector rules, the gameplay camera
	public static void Level()
	{
		UnityEngine.Host.Clear();
		UnityEngine.Host.errors.Clear();
		// Each entry is a two-digit layer index followed by the name, e.g. "15ground" names layer
		// 15 "ground". Toto looks up these names for the collision children, so this has to run
		// before any spawn.
		foreach (string l in new[] { "11attackCollision", "12weakCollision", "15ground", "18goatCollider" })
			LayerMask.SetLayerName(int.Parse(l.Substring(0, 2)), l.Substring(2));
		// The GameMaster bus left by an earlier test is dropped, so this level does not share it.
		World.Set(typeof(GameMaster), "_caller", null);
		MasterRunning();
		PuppetMaster.gameState = ActiveState.Play;
		PlayerManager.playerInfos = new List<PlayerInfo>();
		PlayerManager.teams = new List<Team>();
		PlayerManager.allChars = new MainChar[0];
		AIPathNode.nodes0 = null;
		MainChar.startDelay = 0;
		FPI.currentInfo = null;
		FPI.sessionStats = new SessionStats { currentMode = "Collector" };
		GameMaster.camShaker = World.Make("GameplayCam", null, typeof(Shaker)).GetComponent<Shaker>();
		// Registers three dust resources, dustParticleMC_1 to dustParticleMC_3.
		for (int i = 1; i < 4; i++)
			UnityEngine.Host.RegisterResource("particles/dust/dustParticleMC_" + i, UnityEngine.Host.Asset("dust", g => { g.AddComponent<Pooled>(); g.AddComponent<Puppet>(); g.AddComponent<NormalParticleExplosion>(); }));
	}

	public static GameObject Box(string name, int layer, Vector3 pos, Vector3 size)
	{
		GameObject go = World.Make(name, null, typeof(BoxCollider));
		go.layer = layer;
		go.transform.position = pos;
		go.GetComponent<BoxCollider>().size = size;
		return go;
	}

	// the "MainChars/MainChar" prefab as GameHelper spawns it for a human player (in a team of one but in Collector),
	// dropped in by "set", playing from "go"
	public static MainChar Spawn(int player, Vector3 pos, GameObject ground)
	{
		PlayerInfo info = new PlayerInfo(player, player);
		PlayerManager.addPlayer(info);
		// In Collector, players get no team. In other modes each human gets a team of one.
		if (FPI.sessionStats.currentMode != "Collector") new Team().addPlayer(info);
		MainChar mc = null;
		UnityEngine.Host.Build(() =>
		{
			mc = Toto(new GameObject("MainChar"));
			mc.transform.position = pos;
			// Set inside Build, so the character already reads this player's input when it starts.
			mc.GetComponent<MultiPlayerInterface>().myPlayer = player;
		});
		PlayerManager.addChar(mc);
		World.Frames(1);
		// The character drops in on "set" and is landed before "go", so it is on the ground when
		// play begins.
		GameMaster.caller.Call("set");
		Land(mc, ground);
		GameMaster.caller.Call("go");
		return mc;
	}

	// the prefab's content: components, collision children on their layers, art
	public static MainChar Toto(GameObject go)
	{
		foreach (Type t in new[] { typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(MultiPlayerInterface), typeof(BoxCollider), typeof(Rigidbody), typeof(AIPathNode) }) go.AddComponent(t);
		go.GetComponent<BoxCollider>().size = new Vector3(20, 30, 20);
		go.rigidbody.useGravity = false;
		go.GetComponent<AIPathNode>().isAI = true;
		foreach (string n in new[] { "attackCollision", "weakCollision", "goatCollider" })
			World.Make(n, go.transform, typeof(ColliderContainer)).AddComponent<BoxCollider>().gameObject.layer = LayerMask.NameToLayer(n);
		World.Make("collectorCollision", go.transform, typeof(SphereCollider));
		World.Make("Sphere", go.transform, typeof(SphereCollider));
		MainChar mc = go.AddComponent<MainChar>();
		tk2dSpriteAnimation anims = World.Make("anims", go.transform, typeof(tk2dSpriteAnimation)).GetComponent<tk2dSpriteAnimation>();
		tk2dFontData font = World.Make("font", go.transform, typeof(tk2dFontData)).GetComponent<tk2dFontData>();
		// Five slots each, all filled by the same asset.
		mc.anims = new[] { anims, anims, anims, anims, anims };
		mc.fonts = new[] { font, font, font, font, font };
		mc.colors = new Color[5];
		mc.dashLines = new[] { UnityEngine.Host.Asset("dashLine", g => g.AddComponent<tk2dSprite>()).GetComponent<tk2dSprite>() };
		return mc;
	}

	// frames until the character falls onto the ground, then the contact, resting on it as the physics would
	public static void Land(MainChar mc, GameObject ground)
	{
		// 15 is half of the character's 30-high collider, so this is where the character rests on
		// top of the ground.
		float top = ground.collider.bounds.max.y + 15;
		// Keep stepping while the character rises, or while it is more than one frame's fall above
		// the top (velocity / 60, e.g. 600 falls 10 a frame). The loop stops after 200 frames.
		for (int i = 0; i < 200 && (mc.vY > 0 || mc.transform.position.y - top > -mc.rigidbody.velocity.y / 60f); i++) World.Frames(1);
		// Snap exactly to the top, so the landing height does not depend on how far the last frame
		// overshot.
		mc.transform.position = new Vector3(mc.transform.position.x, top, mc.transform.position.z);
		mc.SendMessage("OnCollisionEnter", new Collision(ground.collider));
	}

	public static string Anim(MainChar mc) { return mc.GetComponent<tk2dSpriteAnimator>().CurrentClip.name; }

	// frames until the dashing character reaches the block, then the contact
	public static void Hit(MainChar mc, GameObject block)
	{
		// The contact is sent after 100 frames even if the bounds never met.
		for (int i = 0; i < 100 && !mc.collider.bounds.Intersects(block.collider.bounds); i++) World.Frames(1);
		mc.SendMessage("OnCollisionEnter", new Collision(block.collider));
	}

	// a 1-pixel-per-unit particle camera
	public static void Cam()
	{
		Camera cam = World.Make("gameplayCam", null, typeof(Camera)).GetComponent<Camera>();
		// Half the screen height as orthographic size gives one unit per pixel, e.g. a height of
		// 720 gives 360.
		cam.orthographicSize = Screen.height / 2f;
		BaseParticle.particleCam = cam;
	}

	// a pooled prefab registered under its name: Pooled, Puppet, a sprite, the given components, a text child
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject asset = UnityEngine.Host.Asset(name, go =>
		{
			go.AddComponent<Pooled>(); go.AddComponent<Puppet>(); go.AddComponent<tk2dSprite>();
			foreach (Type t in components) go.AddComponent(t);
			World.Make("text", go.transform, typeof(tk2dTextMesh));
		});
		UnityEngine.Host.RegisterResource(name, asset);
		return asset;
	}

	// the in-game ranking of the level's HUD: four team slots and the leader bar
	public static GameRanker Ranker()
	{
		GameRanker r = null;
		UnityEngine.Host.Build(() =>
		{
			GameObject go = World.Make("ranker", null, typeof(Puppet));
			for (int i = 1; i < 5; i++)
			{
				GameObject slot = World.Make("ingameRanking" + i, go.transform, typeof(tk2dSprite), typeof(GameRankerTeamAvatar));
				foreach (string n in new[] { "player", "player1", "player2", "dead", "dead1", "dead2" }) World.Make(n, slot.transform, typeof(tk2dSprite));
			}
			GameObject leader = World.Make("leader", go.transform, typeof(tk2dSprite));
			World.Make("timeline", leader.transform, typeof(tk2dClippedSprite), typeof(Flasher));
			World.Make("points", leader.transform, typeof(tk2dTextMesh));
			World.Make("edge", leader.transform);
			r = go.AddComponent<GameRanker>();
		});
		return r;
	}

	// a player on the ground of a level of the mode, with a ranker, its collision children linked to it
	// (player 1 makes the level; the others join it)
	public static MainChar Player(Vector3 pos, int player = 1, string mode = "Collector")
	{
		if (player == 1)
		{
			Level();
			FPI.sessionStats.currentMode = mode;
			Puppet.SetCaller(ActiveState.Play, GameMaster.caller);
			Cam();
			Prefab("goatPts", typeof(GamePopup)).transform.parent = null;
			// Collector needs only a bare GameRanker as the instance. The other modes get the full
			// HUD ranker.
			if (mode == "Collector") World.Set(typeof(GameRanker), "instance", UnityEngine.Host.Asset("ranker", g => g.AddComponent<GameRanker>()).GetComponent<GameRanker>());
			else Ranker();
		}
		// The ground's top is at pos.y - 40, so the character rests at pos.y - 25.
		GameObject ground = Box("ground", 15, pos - new Vector3(0, 60, 0), new Vector3(1200, 40, 40));
		MainChar mc = Spawn(player, pos, ground);
		foreach (ColliderContainer c in mc.GetComponentsInChildren<ColliderContainer>()) { c.setMediator(mc); World.Set(c, "receiveSignal", true); }   // the prefab's inspector fields
		return mc;
	}
}
