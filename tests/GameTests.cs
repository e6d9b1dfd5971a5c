/*
 * Plays the game's own scenes the way a user does and checks what the user would see. Each test
 * loads a level through Engine.Load or Play's Game helper, advances time with Wait or single
 * Program.Frame calls, and feeds input through Click, Program.Key and the Input fields. It then
 * asserts on texture names, GUI text, PlayerPrefs and the strings written to Engine.log. Scene
 * objects are found by name, so renaming one breaks the tests that look it up.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each thing the game does, on the host's scenes as a player drives them.</summary>
public class GameTests : Play
{
	[Fact]
	public void Main_menu_buttons_fade_to_their_levels()
	{
		Click(390, 215);
		Wait(1);
		Assert.Equal("Texture/Title/title", Find("Title").guiTexture.texture.name);
		// The same button is clicked between two Escape presses. The log has not been cleared
		// since Play started, and it must hold no "sound button" entry for either click.
		Program.Key(KeyCode.Escape);
		Click(390, 215);
		Program.Key(KeyCode.Escape);
		Assert.DoesNotContain("sound button", Engine.log);

		int[] levels = { 1, 2, 3 };
		Vector2[] buttons = { new Vector2(390, 215), new Vector2(370, 275), new Vector2(455, 20) };
		for (int i = 0; i < 3; i++)
		{
			// Reloading the menu on each pass drops the level the last button opened. 0.25 s after
			// the click OpenPanel is still fully transparent, and 1.45 s after it the chosen level
			// has loaded.
			Engine.Load(0);
			Wait(1);
			Click(buttons[i].x, buttons[i].y);
			Wait(0.25f);
			Assert.Equal(0f, Find("OpenPanel").guiTexture.color.a);
			Wait(1.2f);
			Assert.Equal(levels[i], Engine.level);
		}
		// Here the click comes only 0.55 s after the menu loads and still opens level 1 within 1.5
		// s, so the menu already accepts clicks by then.
		Engine.Load(0);
		Wait(0.55f);
		Click(390, 215);
		Wait(1.5f);
		Assert.Equal(1, Engine.level);

		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Engine.Load(0);
		Wait(1);
		Assert.Equal("Texture/Title/Eng/title", Find("Title").guiTexture.texture.name);
		Assert.False(Shows("credit_button"));
	}

	[Fact]
	public void Keys_roll_the_ball_and_the_character_runs_after_it()
	{
		Game(false);
		GameObject ball = Find("Ball");
		Input.axes["Horizontal"] = -1;
		Wait(0.5f);
		Assert.Contains("animation Character(Clone) run", Engine.log);
		Assert.Contains("sound accelerate", Engine.log);
		Assert.DoesNotContain("sound wall", Engine.log);
		Wait(1.5f);
		Assert.Contains("sound wall", Engine.log);
		// After two seconds of full left input the ball sits between x -64 and -62, and curPos is
		// within half a unit of it. A forward x between -1.01 and -0.9 means the player faces -x
		// within about 25 degrees, since cos 25° ≈ 0.906. The camera stays at -33, well short of
		// the ball.
		Assert.InRange(ball.transform.position.x, -64f, -62f);
		Assert.InRange(Player.curPos.x - ball.transform.position.x, -0.5f, 0.5f);
		Assert.InRange((Find("Player").transform.localRotation * Vector3.forward).x, -1.01f, -0.9f);
		Assert.Equal(-33f, Find("Main Camera").transform.position.x);
	}

	[Fact]
	public void Bullets_come_in_their_order_and_fly_at_the_crosshair()
	{
		Game(true);
		string[] kinds = { "Emit Texture", "EmitBlack", "EmitGreen2", "EmitPink", "EmitGreen Texture" };
		float[] first = { -1, -1, -1, -1, -1 };
		// frame starts at 67 because Game has already waited 1.1 s, which is 66 frames at the 60
		// per second that frame / 60f assumes. So frame / 60 tracks seconds since the level
		// loaded, up to 19 s.
		for (int frame = 67; frame < 19 * 60; frame++)
		{
			if (frame % 60 == 0) Player.SetInvincible();
			Program.Frame();
			for (int k = 0; k < kinds.Length; k++)
				if (first[k] < 0 && Count(kinds[k]) > 0) first[k] = frame / 60f;
		}
		// Each kind first appears in its own window: Emit Texture between 1 and 2 s, and the
		// others at 8, 12, 15 and 17 s within 0.1 s, which is six frames.
		Assert.InRange(first[0], 1f, 2f);
		Assert.InRange(first[1], 8f, 8.1f);
		Assert.InRange(first[2], 12f, 12.1f);
		Assert.InRange(first[3], 15f, 15.1f);
		Assert.InRange(first[4], 17f, 17.1f);

		// Each Emit Texture bullet still alive two frames later must be nearer the crosshair than
		// before. A bullet destroyed meanwhile compares equal to null and is skipped.
		Vector2 aim = new Vector2(CrossHairPositioner.pos.x, CrossHairPositioner.pos.y);
		GameObject[] bullets = Engine.Live().Where(g => g.name.StartsWith("Emit Texture") && g.guiTexture != null).ToArray();
		float[] before = bullets.Select(b => Vector2.Distance(Centre(b), aim)).ToArray();
		Program.Frame();
		Program.Frame();
		for (int i = 0; i < bullets.Length; i++)
			if (bullets[i] != null) Assert.True(Vector2.Distance(Centre(bullets[i]), aim) < before[i]);
	}

	[Fact]
	public void A_hit_ends_the_round_with_traces_that_fade()
	{
		Game(true);
		PlayToTheFirstHit();
		TimerScript timer = Find("Timer").GetComponent<TimerScript>();
		string record = timer.GetRecord();
		Vector3 crash = Find("Player").transform.position;
		Program.Frame();
		Assert.Equal(5, Count("Trace(Clone)"));
		Assert.Equal(1, Count("CrashEffect(Clone)"));
		Assert.Contains("sound die", Engine.log);
		Wait(1.5f);
		Assert.InRange(Find("Trace(Clone)").renderer.material.color.a, 0.29f, 0.31f);
		Wait(1.6f);
		Assert.Equal(0, Count("Trace(Clone)") + Count("CrashEffect(Clone)"));
		Assert.Equal(record, timer.GetRecord());
		Assert.NotEqual(crash, Find("Player").transform.position);
	}

	[Fact]
	public void Timer_shows_the_time_in_hundredths()
	{
		Engine.Load(1);
		Wait(1.05f);
		GUIText text = Find("Timer").GetComponent<GUIText>();
		Assert.Equal("1.05 sec", text.text);
		Wait(0.95f);
		Assert.Equal("2.00 sec", text.text);
		Wait(0.5f);
		Assert.Equal("2.50 sec", text.text);
		Click(240, 160);
		Assert.Equal("", text.text);
	}

	[Fact]
	public void Items_spawn_show_the_arrow_and_blink_out()
	{
		UnityEngine.Random.seed = 1;
		Game(false);
		Wait(18.8f);
		Assert.Null(ItemGenerator.createdItem);
		Wait(0.2f);
		GameObject item = ItemGenerator.createdItem;
		Assert.NotNull(item);

		GameObject mesh = Find(item.name + " TimeStopMesh"), arrow = Find("Arrow");
		mesh.transform.position = new Vector3(0, -60, 10);
		Wait(0.1f);
		Assert.False(arrow.renderer.enabled);
		mesh.transform.position = new Vector3(60, -60, 40);
		Wait(0.1f);
		Assert.True(arrow.renderer.enabled);
		// The expected ranges match (60, 40), the mesh's x and z, normalised: 60 / 72.1 ≈ 0.832
		// and 40 / 72.1 ≈ 0.555.
		Vector3 pointing = arrow.transform.localRotation * new Vector3(1, 0, 0);
		Assert.InRange(pointing.x, 0.82f, 0.84f);
		Assert.InRange(pointing.y, 0.54f, 0.57f);

		while (ItemGenerator.elipseTime < 5.95f) Program.Frame();
		// At an elipseTime of 5.95 the mesh is still opaque. After that its alpha only takes 0 or
		// 1, so it blinks rather than fades. The item is gone 120 to 125 frames later, about two
		// seconds at 60 frames a second.
		Assert.Equal(1f, mesh.renderer.material.color.a);
		HashSet<float> alphas = new HashSet<float>();
		int frames = 0;
		for (; ItemGenerator.createdItem != null; frames++)
		{
			alphas.Add(mesh.renderer.material.color.a);
			Program.Frame();
		}
		Assert.Equal(new HashSet<float> { 0f, 1f }, alphas);
		Assert.InRange(frames, 120, 125);
		Assert.True(mesh == null);
	}

	[Fact]
	public void A_tap_pauses_and_the_overlay_resumes_play()
	{
		Game(true);
		Click(240, 160);
		Assert.True(EmmiterScript.pause);
		Assert.Equal(PlayState.Stop, EmmiterScript.playState);
		Wait(0.5f);
		GUITexture panel = Find("Continue(Clone)").GetComponentsInChildren<GUITexture>()[0];
		Assert.InRange(panel.color.a, 0.33f, 0.4f);
		Rect bullet = Find("Emit Texture Object1").guiTexture.pixelInset;
		Wait(0.5f);
		Assert.Equal(bullet, Find("Emit Texture Object1").guiTexture.pixelInset);

		Click(240, 160);
		Wait(0.5f);
		Assert.True(EmmiterScript.IsPlay());
		Assert.Equal(PlayState.Play, EmmiterScript.playState);
		Assert.Equal(0f, panel.color.a);
	}

	[Fact]
	public void Result_screen_saves_the_time_and_retries_or_exits()
	{
		Game(true);
		PlayToTheFirstHit();
		Wait(0.6f);
		string time = Find("Timer").GetComponent<TimerScript>().GetRecord();
		Assert.True(Shows("\"" + time + " sec\""));
		Assert.True(Shows("new_record"));
		Assert.Equal(float.Parse(time), PlayerPrefs.GetFloat("record1"));
		Assert.NotEqual("", PlayerPrefs.GetString("registerds1"));

		PlayerPrefs.SetFloat("record1", 999f);
		Click(250, 160);
		Wait(0.4f);
		Assert.True(EmmiterScript.play);
		Assert.NotEqual("", Find("Timer").GetComponent<GUIText>().text);
		PlayToTheFirstHit();
		Wait(0.6f);
		Assert.False(Shows("new_record"));
		Click(440, 20);
		Wait(0.4f);
		Assert.Equal(0, Engine.level);

		// Under de-DE the time must still print as 2.00, not 2,00. The round is stopped 0.9 s
		// after Game's 1.1 s wait, so a timer counting from the load reads 2.00, and 2 must land
		// in one of the five record slots.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Game(false);
		Wait(0.9f);
		EmmiterScript.Stop(Vector3.forward);
		Find("Timer").GetComponent<TimerScript>().Stop();
		Wait(0.6f);
		Assert.True(Shows("\"2.00 sec\""));
		Assert.Contains(2f, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetFloat("record" + i)));
	}

	[Fact]
	public void Records_screen_lists_the_saved_times()
	{
		PlayerPrefs.SetFloat("record1", 30.5f);
		PlayerPrefs.SetString("registerds1", "12/01 10:00:00");
		PlayerPrefs.SetFloat("record2", 20.25f);
		PlayerPrefs.SetString("registerds2", "12/02 11:00:00");
		Engine.Load(2);
		Wait(1.1f);
		Assert.Equal(2, GUI.list.Count(g => g.EndsWith("\"30.5\"")));
		Assert.True(Shows("\"12/01 10:00:00\""));
		Assert.True(Shows("\"20.25\""));
		Assert.True(Shows("\"12/02 11:00:00\""));
		Click(440, 20);
		Wait(1.5f);
		Assert.Equal(0, Engine.level);
	}

	[Fact]
	public void Credits_screen_goes_back_to_the_menu()
	{
		Engine.Load(3);
		Wait(1.1f);
		Click(440, 20);
		Wait(1.5f);
		Assert.Equal(0, Engine.level);
	}

	[Fact]
	public void Back_key_opens_the_quit_dialog()
	{
		Game(true);
		Program.Key(KeyCode.Escape);
		Assert.True(EmmiterScript.pause);
		Assert.True(Shows("Quit_OK"));
		Program.Key(KeyCode.Escape);
		Assert.True(EmmiterScript.IsPlay());
		Assert.False(Shows("Quit_OK"));

		Program.Key(KeyCode.Escape);
		// Both quit dialog buttons sit at y 183. The one at x 287 clears bBackKey and resumes
		// play; the one at x 192 sets Engine.quit.
		Click(287, 183);
		Assert.False(Device.bBackKey);
		Assert.True(EmmiterScript.IsPlay());

		Program.Key(KeyCode.Escape);
		Click(192, 183);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Reset_clears_the_records()
	{
		AchieveMng records = new GameObject("Achievements").AddComponent<AchieveMng>();
		// The stub's AddComponent runs none of the script's messages, so one frame passes before
		// the records script is used.
		Program.Frame();
		records.SetScore(3.5f);
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("record1"));
		records.ResetScore();
		Assert.Equal(0f, PlayerPrefs.GetFloat("record1"));
		Assert.Equal("", PlayerPrefs.GetString("registerds1"));
	}

	[Fact]
	public void Keys_move_the_crosshair_within_the_screen()
	{
		GameObject plane = new GameObject("Plane");
		plane.AddComponent<GUITexture>().pixelInset = new Rect(100, 100, 16, 16);
		plane.AddComponent<planeScript>().speed = 100;
		Input.axes["Horizontal"] = 1;
		Input.axes["Vertical"] = -1;
		Wait(0.5f);
		// At speed 100 with both axes held, 0.5 s moves the inset 50 px up in x and down in y,
		// from 100,100 to 150,50. Five more seconds pin it at x 464 and y 0, and Vertical 1 then
		// pins y at 304. Both limits are 480 and 320 less the 16 px size.
		Assert.Equal(new Rect(150, 50, 16, 16).ToString(), plane.guiTexture.pixelInset.ToString());
		Wait(5);
		Assert.Equal(new Rect(464, 0, 16, 16), plane.guiTexture.pixelInset);
		Input.axes["Vertical"] = 1;
		Wait(5);
		Assert.Equal(new Rect(464, 304, 16, 16), plane.guiTexture.pixelInset);
	}

	[Fact]
	public void Cube_turns_with_the_tilt()
	{
		GameObject cube = new GameObject("Cube");
		cube.AddComponent<Cube>();
		// A sideways tilt of 0.5 must lean the cube's up vector to a z between 0.17 and 0.18,
		// about 10 degrees, since sin 10° ≈ 0.174.
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Program.Frame();
		Program.Frame();
		Vector3 up = cube.transform.localRotation * Vector3.up;
		Assert.InRange(up.z, 0.17f, 0.18f);
	}

	[Fact]
	public void Mesh_rotator_faces_its_target_and_hides()
	{
		GameObject g = new GameObject("Rotator");
		g.AddComponent<MeshRenderer>();
		MeshRotator rotator = g.AddComponent<MeshRotator>();
		rotator.LookAtTarget(new Vector3(0, 0, -10));
		Program.Frame();
		Vector3 right = g.transform.localRotation * new Vector3(1, 0, 0);
		Assert.InRange(right.z, -1.01f, -0.99f);
		rotator.SetEnable(false);
		Assert.False(g.renderer.enabled);
	}

	[Fact]
	public void Touch_panel_slides_and_flings()
	{
		TouchPanel panel = new GameObject("Panel").AddComponent<TouchPanel>();
		panel.SetRect(new Rect(0, 0, 480, 320));
		Program.Frame();
		foreach (float x in new[] { 100f, 110f, 125f })
		{
			Input.touches = new[] { new Touch { position = new Vector2(x, 200) } };
			Program.Frame();
		}
		Assert.Equal(25f, panel.GetSlideX());
		Input.touches = new Touch[0];
		Program.Frame();
		Assert.Equal(55f, panel.GetSlideX());
		Assert.Equal(0f, panel.GetSlideY());
	}

	[Fact]
	public void Bullet_renderer_shares_the_quad()
	{
		GameObject g = new GameObject("Bullet");
		BulletRenderer bullet = g.AddComponent<BulletRenderer>();
		bullet.meshFilter = g.AddComponent<MeshFilter>();
		bullet.meshRenderer = g.AddComponent<MeshRenderer>();
		Program.Frame();
		Mesh mesh = bullet.meshFilter.mesh;
		Assert.Equal(new[] { 0, 1, 2, 1, 3, 2 }, mesh.triangles);
		Assert.Equal(new Vector3(0.5f, 0f, -0.5f), mesh.vertices[3]);
		bullet.SetEnabled(false);
		Assert.False(g.renderer.enabled);
	}

	[Fact]
	public void Player_render_draws_both_cameras_on_the_screen()
	{
		GameObject g = new GameObject("Display");
		g.AddComponent<Camera>();
		playerRender render = g.AddComponent<playerRender>();
		render.skyCamera = new GameObject("Sky").AddComponent<Camera>();
		render.worldCamera = new GameObject("World").AddComponent<Camera>();
		Engine.log.Clear();
		Program.Frame();
		Assert.Equal("MyRenderTex", render.skyCamera.targetTexture.name);
		Assert.Same(render.skyCamera.targetTexture, render.worldCamera.targetTexture);
		Assert.Contains("material shader material pass 0 texture MyRenderTex", Engine.log);
		Assert.Contains("GL quads on screen", Engine.log);
	}

	[Fact]
	public void Straight_score_counts_a_run_of_scores()
	{
		// Both counters take a limit of 10 and a length of 2. After 12, 10, 8, 11 the high
		// counter's run is 1, the 11 after 8 broke it, and the low counter has none because 11
		// ended its run. Then 9 and 10 complete the low run, so a score equal to the limit counts
		// as low.
		StraightScore high = new StraightScore(10f, 2, false);
		StraightScore low = new StraightScore(10f, 2, true);
		foreach (float score in new[] { 12f, 10f, 8f, 11f })
		{
			high.SetScore(score);
			low.SetScore(score);
		}
		Assert.Equal(1, high.Count);
		Assert.False(high.IsComplete());
		Assert.Equal(0, low.Count);
		low.SetScore(9f);
		low.SetScore(10f);
		Assert.True(low.IsComplete());
	}

	[Fact]
	public void Texture_manager_grades_and_caches_textures()
	{
		TextureMgr textures = TextureMgr.GetInstance();
		int[] points = { 1099, 1100, 1299, 1300, 1599, 1600, 1999, 2000 };
		string[] names = { "Beginner", "Expert", "Expert", "Master", "Master", "Conquerror", "Conquerror", "Legend" };
		// Grade boundaries are 1100, 1300, 1600 and 2000, and each pair of points sits just under
		// and on one of them. So (i + 1) / 2 in integer division gives 0 for 1099, 1 for 1100 and
		// 1299, and so on up to 4 for 2000.
		for (int i = 0; i < points.Length; i++)
		{
			Assert.Equal(names[i], textures.GetGradeName(points[i]));
			Assert.Equal((i + 1) / 2, textures.GetGradeNum(points[i]));
		}
		Texture legend = textures.GetGradeTex(2500);
		Assert.Equal("Texture/Legend", legend.name);
		Assert.Same(legend, textures.GetTex("Legend"));
		UnityEngine.Object.Destroy(legend);
		Program.Frame();
		Assert.Equal("Texture/Legend", textures.GetTex("Legend").name);
		Assert.Null(textures.GetTex("Missing"));
		Assert.Null(textures.GetCharacterTex("Missing"));
	}
}
