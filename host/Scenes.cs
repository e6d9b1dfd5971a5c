// The host's part of the engine: the four levels, built in code with the objects and field
// values that the game's scene files would hold. Textures and clips are blank placeholders.
using UnityEngine;

public static class Scenes
{
	/// <summary>Set by the `tilt` argument, as a phone build of the game scene would.</summary>
	public static bool useAccelerometer;

	/// <summary>
	/// Each level starts with a fader object holding OpenPanel on an opaque black texture, and a
	/// QuitEvent object; index 0 builds the menu, 1 the game, 2 the record screen, and any other
	/// index, negative ones included, the credits.
	/// </summary>
	public static void Build(int level)
	{
		GameObject fader = new GameObject("OpenPanel");
		GUITexture black = fader.AddComponent<GUITexture>();
		black.texture = Blank("black");
		// Opaque black, where a new GUITexture would start half grey and half transparent.
		black.color = new Color(0, 0, 0, 1);
		OpenPanel openPanel = fader.AddComponent<OpenPanel>();
		new GameObject("QuitEvent").AddComponent<QuitEvent>();

		if (level == 0)
		{
			MainMenu menu = Backdrop("Title").AddComponent<MainMenu>();
			// Buttons are made with Engine.Prefab, so they stay out of the scene roots and get no
			// frame calls themselves.
			menu.checkEffectButton = Button<CheckEffectButton>("CheckEffectButton");
			menu.checkEffectButton.checkImage = Blank("check");
			menu.pushEffectButton = Button<PushEffectButton>("PushEffectButton");
			menu.openPanel = openPanel;
			menu.creditButtonImage = Blank("credit_button");
			menu.creditPushImage = Blank("credit_push");
		}
		else if (level == 1)
		{
			Game();
		}
		else if (level == 2)
		{
			MyRecord record = Backdrop("MyRecord").AddComponent<MyRecord>();
			record.exitButton = Button<PushEffectButton>("ExitButton");
			record.exitButtonImage = Blank("exit_button");
			record.exitButtonPushImage = Blank("exit_push");
			record.openPanel = openPanel;
		}
		else
		{
			Credit credit = Backdrop("Credit").AddComponent<Credit>();
			credit.backButton = Button<PushEffectButton>("BackButton");
			credit.buttonImage = Blank("back_button");
			credit.pushImage = Blank("back_push");
			credit.openPanel = openPanel;
		}
	}

	/// <summary>
	/// A named texture with no image; Show prints it by this name.
	/// </summary>
	private static Texture Blank(string name)
	{
		return new Texture2D { name = name };
	}

	/// <summary>
	/// The length matters: AudioSource.isPlaying stays true for this many seconds after Play.
	/// </summary>
	private static AudioClip Clip(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	/// <summary>
	/// A live scene object, unlike the prefab helpers below, with a texture named after the object.
	/// </summary>
	private static GameObject Backdrop(string name)
	{
		GameObject g = new GameObject(name);
		g.AddComponent<GUITexture>().texture = Blank(name);
		return g;
	}

	/// <summary>
	/// Every button template carries the same 0.3-second button sound and is returned as its
	/// component, so the caller can set its fields.
	/// </summary>
	private static T Button<T>(string name) where T : Component
	{
		GameObject g = Engine.Prefab(name);
		g.AddComponent<AudioSource>().clip = Clip("button", 0.3f);
		return g.AddComponent<T>();
	}

	private static GameObject Mesh(string name)
	{
		GameObject g = Engine.Prefab(name);
		g.AddComponent<MeshRenderer>();
		return g;
	}

	/// <summary>
	/// A template with a size-by-size texture inset at the origin; size 0, as for Panel, leaves the
	/// rectangle empty.
	/// </summary>
	private static GameObject Sprite(string name, float size)
	{
		GameObject g = Engine.Prefab(name);
		GUITexture tex = g.AddComponent<GUITexture>();
		tex.texture = Blank(name);
		tex.pixelInset = new Rect(0, 0, size, size);
		return g;
	}

	/// <summary>A bullet template: its image, sound and a mesh whose trail starts off.</summary>
	private static GameObject Bullet(string name, out GameObject mesh)
	{
		GameObject g = Sprite(name, 12);
		g.AddComponent<AudioSource>().clip = Clip(name, 0.5f);
		mesh = Mesh(name + "Mesh");
		// The trail starts disabled, so Show leaves it out, since it lists enabled renderers only.
		mesh.AddComponent<TrailRenderer>().enabled = false;
		return g;
	}

	/// <summary>
	/// Walls sit at y -59 and are 4 high, so they span -61 to -57 and overlap the ball's height;
	/// Rigidbody tests all three axes, so a wall outside that band would never stop the ball.
	/// </summary>
	private static void Wall(float x, float z, float width, float depth)
	{
		GameObject wall = new GameObject("Wall");
		wall.tag = "Wall";
		wall.transform.position = new Vector3(x, -59, z);
		wall.transform.localScale = new Vector3(width, 4, depth);
		wall.AddComponent<BoxCollider>();
	}

	private static void Game()
	{
		GameObject cam = new GameObject("Main Camera");
		// With a 40-degree view, a point at y -59, 77 below the camera, counts as seen by
		// Renderer.isVisible only within about |x| 42 and |z| 28.
		cam.AddComponent<Camera>().fieldOfView = 40;
		cam.transform.position = new Vector3(0, 18, 0);
		// Euler 90 on x turns the camera's forward (0, 0, 1) to (0, -1, 0), so it looks straight
		// down from y 18.
		cam.transform.localRotation = Quaternion.Euler(90, 0, 0);

		// The board is as large as the stage that the crosshair maps onto, so the ball rolls where
		// the character runs.
		GameObject board = new GameObject("Board");
		board.transform.position = new Vector3(0, -61, 0);
		board.transform.localScale = new Vector3(129.6f, 1, 86.4f);
		board.AddComponent<MeshRenderer>();
		// The side walls' inner faces lie at x ±64.8 and the end walls' at z ±43.2, exactly the
		// board's half-size; a ball of radius 1 stops with its centre at x ±63.8 or z ±42.2.
		Wall(-65.8f, 0, 2, 90.4f);
		Wall(65.8f, 0, 2, 90.4f);
		Wall(0, -44.2f, 133.6f, 2);
		Wall(0, 44.2f, 133.6f, 2);

		GameObject ball = new GameObject("Ball");
		ball.transform.position = new Vector3(0, -59, 0);
		ball.transform.localScale = new Vector3(2, 2, 2);
		// Drag 20 at 60 frames a second keeps two thirds of the speed each frame, so a force f
		// added every frame settles at speed f / 30, which is 80 for f = 2400.
		ball.AddComponent<Rigidbody>().drag = 20;
		ball.AddComponent<AudioSource>().clip = Clip("wall", 0.2f);
		Controller controller = ball.AddComponent<Controller>();
		controller.force = 2400;
		controller.UseAccelerometer = useAccelerometer;

		GameObject crosshair = new GameObject("CrossHair");
		GUITexture aim = crosshair.AddComponent<GUITexture>();
		aim.texture = Blank("crosshair");
		// Centred on the 480x320 screen: 232 + 8 = 240 and 152 + 8 = 160.
		aim.pixelInset = new Rect(232, 152, 16, 16);
		CrossHairPositioner positioner = crosshair.AddComponent<CrossHairPositioner>();
		positioner.ball = ball;
		positioner.board = board;

		GameObject character = new GameObject("Player");
		character.transform.position = new Vector3(0, -60, 0);
		character.AddComponent<AudioSource>();
		Player player = character.AddComponent<Player>();
		player.player = character;
		player.playerPrefs = Mesh("Character");
		player.playerPrefs.AddComponent<Animation>();
		player.boom = Engine.Prefab("Boom").AddComponent<Boom>();
		player.boom.trace = Mesh("Trace");
		player.boom.trace.AddComponent<Trace>().maxTime = 3;
		player.boom.crashEffect = Mesh("CrashEffect");
		player.boom.crashEffect.AddComponent<CrashEffect>().lifeTime = 0.5f;
		player.BarrierPref = Mesh("Barrier");
		player.dieSound = Clip("die", 1);
		player.accelerateSound = Clip("accelerate", 0.5f);

		GameObject timer = new GameObject("Timer");
		timer.AddComponent<GUIText>();
		timer.AddComponent<TimerScript>();

		GameObject emitterObject = new GameObject("Emmiter");
		EmmiterScript emitter = emitterObject.AddComponent<EmmiterScript>();
		GameObject mesh;
		// Each Bullet call overwrites the one mesh variable, so every bullet's mesh must be stored
		// before the next call.
		emitter.bullet = Bullet("Bullet", out mesh);
		BlackBullet normal = emitter.bullet.AddComponent<BlackBullet>();
		normal.speed = 100;
		normal.mesh = mesh;
		normal.emmiter = emitterObject;
		normal.crosshair = crosshair;
		normal.Timer = timer;
		emitter.blackBullet = Bullet("BlackBullet", out mesh);
		BlackBullet black = emitter.blackBullet.AddComponent<BlackBullet>();
		black.speed = 160;
		black.mesh = mesh;
		black.emmiter = emitterObject;
		black.crosshair = crosshair;
		black.Timer = timer;
		emitter.greenBullet = Bullet("GreenBullet", out mesh);
		GreenBulletScript green = emitter.greenBullet.AddComponent<GreenBulletScript>();
		green.speed = 70;
		green.mesh = mesh;
		green.emmiter = emitterObject;
		green.clossHair = crosshair;
		green.Timer = timer;
		emitter.greenBullet2 = Bullet("GreenBullet2", out mesh);
		GreenBulletScript2 green2 = emitter.greenBullet2.AddComponent<GreenBulletScript2>();
		green2.speed = 90;
		green2.mesh = mesh;
		green2.emmiter = emitterObject;
		green2.crossHair = crosshair;
		green2.Timer = timer;
		emitter.pinkBullet = Bullet("PinkBullet", out mesh);
		PinkBullet pink = emitter.pinkBullet.AddComponent<PinkBullet>();
		pink.speed = 60;
		pink.mesh = mesh;
		pink.emmiter = emitterObject;
		pink.crosshair = crosshair;
		pink.Timer = timer;
		// The pink bullet's rip trace is a separate template, with maxTime 1 against 3 for the
		// boom's trace.
		pink.ripTrace = Mesh("RipTrace").AddComponent<Trace>();
		pink.ripTrace.maxTime = 1;

		GameObject overlay = Engine.Prefab("Continue");
		ContinueButton continueButton = overlay.AddComponent<ContinueButton>();
		// Panel and the 64-pixel button are made as templates and placed under the overlay's
		// transform.
		continueButton.panel = Sprite("Panel", 0).GetComponent<GUITexture>();
		continueButton.panel.transform.parent = overlay.transform;
		continueButton.button = Sprite("ContinueButton", 64).GetComponent<GUITexture>();
		continueButton.button.transform.parent = overlay.transform;

		GameObject achievements = new GameObject("Achievements");
		achievements.AddComponent<AchieveMng>();

		// Restart is handed the timer, the overlay template and the achievements object built
		// above, so it must come after them.
		RestartScript restart = new GameObject("Restart").AddComponent<RestartScript>();
		restart.timer = timer;
		restart.continueButton = overlay;
		restart.Achievements = achievements;
		restart.retryButtonImage = Blank("retry");
		restart.saveButtonImage = Blank("save");
		restart.exitButtonImage = Blank("exit_button");
		restart.exitButtonPushImage = Blank("exit_push");
		restart.breakImage = Blank("new_record");
		restart.checkEffectButton = Button<CheckEffectButton>("CheckEffectButton");
		restart.checkEffectButton.checkImage = Blank("check");
		restart.pushEffectButton = Button<PushEffectButton>("PushEffectButton");

		ItemGenerator items = new GameObject("ItemGenerator").AddComponent<ItemGenerator>();
		// Both item templates are 16-pixel sprites, each with its own mesh template.
		items.shildPref = Sprite("Shield", 16);
		items.shildPref.AddComponent<ShildItemScript>().mesh = Mesh("ShieldMesh");
		items.TimeStopPref = Sprite("TimeStop", 16);
		items.TimeStopPref.AddComponent<TimeStopScript>().mesh = Mesh("TimeStopMesh");

		GameObject arrow = new GameObject("Arrow");
		arrow.AddComponent<MeshRenderer>();
		// GUIQuadObj's Visible sets renderer.enabled, so the arrow carries a MeshRenderer.
		arrow.AddComponent<GUIQuadObj>();
		arrow.AddComponent<ArrowButton>();

		new GameObject("BulletSpeed").AddComponent<BulletSpeed>();
	}
}
