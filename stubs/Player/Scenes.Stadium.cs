// Stands in for the engine's scene files of the match scenes: the three stadiums and the penalty
// shoot-out, with the objects their scripts find and the values set in their public fields.
// Field units as the match engine's: touch lines x ±450, goal lines z ±700, posts x ±60, bar 45.
using UnityEngine;

public static partial class Scenes
{
	// Every clip AnimationController plays on a player, keeper or referee.
	static readonly string[] Clips = { "idle", "run", "celebration", "deception", "scorerCelebration", "gkIdle", "gkIdleBall",
		"gkRunBall", "card", "offside", "whistle", "save", "saveRight", "saveLeft", "gkIdleKick", "tackle", "fall", "throwInIdle",
		"fastthrowIn", "headShot", "runshot", "idleshot" };

	static bool Stadium(string scene)
	{
		switch (scene)
		{
			case "dayStadiumLevel": case "nightStadiumLevel": case "dawnStadiumLevel": Match(); return true;
			case "PenaltiesLevel": Screen<guiPenalty>(); Screen<penaltyController>(); return true;
		}
		return false;
	}

	static void Match()
	{
		// The prefabs Globals instantiates: assets, not scene objects, so they sit under an inactive holder.
		var assets = new GameObject("prefabs");
		assets.SetActive(false);
		var g = Screen<Globals>();
		g.tallMidLittle = new[] { Puppet(assets, "player", false) };
		g.gk = Puppet(assets, "goalkeeper", true);
		g.gkVisitor = Puppet(assets, "goalkeeperVisitor", true);
		g.refereeGO = Puppet(assets, "referee", false);
		g.you_win = Tex("newGUI/you_win");
		g.you_lose = Tex("newGUI/you_lose");
		g.drawn_match = Tex("newGUI/drawn_match");
		g.joystickBorder = Tex("newGUI/joystick_aureola");
		g.goal = new GameObject("goal");
		g.goal.AddComponent<Renderer>().material.mainTexture = Tex("newGUI/goal");
		g.goal.AddComponent<Animation>().AddClip("goal");
		g.goal.AddComponent<Banner>();
		g.cameraRepeat00 = ReplayCamera("cameraRepeat00");
		g.cameraRepeat01 = ReplayCamera("cameraRepeat01");
		g.cameraRepeat10 = ReplayCamera("cameraRepeat10");
		g.cameraRepeat11 = ReplayCamera("cameraRepeat11");
		var audio = Screen<AudioController>();
		foreach (var f in typeof(AudioController).GetFields())
			if (f.FieldType == typeof(AudioSource)) f.SetValue(audio, Child(audio.gameObject, f.Name).AddComponent<AudioSource>());
		var ball = new GameObject("CompleteBall");
		var b = Child(ball, "ball");
		b.AddComponent<Renderer>();
		b.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		Child(ball, "shadow_01").AddComponent<Renderer>();
		new GameObject("arrow0").AddComponent<Renderer>();
		new GameObject("arrow1").AddComponent<Renderer>();
		new GameObject("Joystick").AddComponent<Joystick>();
		// The side camera, with the shot-power bar in front of it; the opening fly-over camera.
		var cam = new GameObject("Main Camera");
		cam.transform.position = new Vector3(900, 500, 0);
		cam.AddComponent<UnityEngine.Camera>();
		cam.AddComponent<Camera>();
		Child(cam, "energyBarMask").AddComponent<Renderer>();
		var preview = new GameObject("CameraPreview");
		preview.AddComponent<UnityEngine.Camera>();
		preview.AddComponent<Animation>().AddClip("preview");
		preview.AddComponent<CameraPreview>();
		// At each end: the goal mouth (behind the line between the posts) and the near misses beside the posts.
		for (int end = -1; end <= 1; end += 2)
		{
			var mouth = Trigger("goal_mouth", 0, end * 715, 120);
			mouth.AddComponent<AudioSource>();
			mouth.AddComponent<soundGoal>();
			for (int side = -1; side <= 1; side += 2)
			{
				var near = Trigger("near_miss", side * 130, end * 685, 140);
				var casi = near.AddComponent<soundCasiGoal>();
				casi.casi1 = Child(near, "casi1").AddComponent<AudioSource>();
				casi.casi2 = Child(near, "casi2").AddComponent<AudioSource>();
				casi.casi3 = Child(near, "casi3").AddComponent<AudioSource>();
			}
		}
	}

	// A player, keeper or referee: animated root with its kit mesh and hair styles (keepers hold the ball at "ball_root").
	static GameObject Puppet(GameObject assets, string name, bool keeper)
	{
		var p = Child(assets, name);
		var anim = p.AddComponent<Animation>();
		foreach (string c in Clips) anim.AddClip(c);
		p.AddComponent<AnimationController>();
		var look = p.AddComponent<personalizer>();
		look.hairMaterial = new[] { new Material(), new Material(), new Material(), new Material(), new Material() };
		look.doautotexture = !keeper;
		Child(p, "player_normal_mesh").AddComponent<Renderer>();
		for (int i = 0; i < 8; i++) Child(p, "hair" + i).AddComponent<Renderer>();
		if (keeper) Child(p, "ball_root");
		return p;
	}

	static Texture2D Tex(string path) => (Texture2D)Resources.Load(path, typeof(Texture2D));

	static GameObject ReplayCamera(string name)
	{
		var o = new GameObject(name);
		o.AddComponent<UnityEngine.Camera>().enabled = false;
		return o;
	}

	static GameObject Trigger(string name, float x, float z, float width)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, 25, z);
		var box = o.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(width, 50, 30);
		return o;
	}
}

// The engine draws the goal banner's plane while its renderer is on; here it shows as a drawn texture.
class Banner : MonoBehaviour
{
	void OnGUI()
	{
		var r = GetComponent<Renderer>();
		if (r.enabled) GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), r.material.mainTexture);
	}
}
