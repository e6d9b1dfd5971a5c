/*
 * Tests the rules beneath the scenes. Each test builds only the objects it needs, or loads the
 * game level through Play's helpers, and then counts frames and seconds. Record tests read the
 * PlayerPrefs slots back. Pickup tests place an item the way the generator does and let a frame
 * collect it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the game rests on.</summary>
public class RuleTests : Play
{
	/// <summary>
	/// Six slots are read although five are kept; a sixth value of 0 shows that nothing was written
	/// past the fifth.
	/// </summary>
	private static float[] Saved()
	{
		return Enumerable.Range(1, 6).Select(i => PlayerPrefs.GetFloat("record" + i)).ToArray();
	}

	[Fact]
	public void Records_keep_the_best_five_best_first()
	{
		AchieveMng records = new GameObject("Achievements").AddComponent<AchieveMng>();
		Program.Frame();
		foreach (float score in new[] { 3f, 9f, 1f, 7f, 5f, 8f }) records.SetScore(score);
		Assert.Equal(new[] { 9f, 8f, 7f, 5f, 3f, 0f }, Saved());

		// A second instance must pick up the saved table: 4 goes in above 3, which drops off the
		// end.
		AchieveMng later = new GameObject("Achievements").AddComponent<AchieveMng>();
		Program.Frame();
		later.SetScore(4f);
		Assert.Equal(new[] { 9f, 8f, 7f, 5f, 4f, 0f }, Saved());
	}

	[Fact]
	public void Check_button_reports_once_and_push_button_stays_checked()
	{
		GameObject g = new GameObject("Buttons");
		g.AddComponent<AudioSource>();
		CheckEffectButton check = g.AddComponent<CheckEffectButton>();
		PushEffectButton push = g.AddComponent<PushEffectButton>();
		check.rect = push.rect = new Rect(0, 0, 100, 50);
		check.checkImage = push.checkImage = new Texture2D();
		Program.Frame();
		Input.mouse = new Vector2(10, 10);
		Input.mouseUp = true;
		// A release inside the rect does not report in the same frame. The first true comes 17 or
		// 18 frames later. Check returns true in that frame only, while push stays true from then
		// on.
		Assert.False(check.Draw());
		Assert.False(push.Draw());
		Input.mouseUp = false;
		List<bool> checks = new List<bool>(), pushes = new List<bool>();
		for (int i = 0; i < 40; i++)
		{
			Program.Frame();
			checks.Add(check.Draw());
			pushes.Add(push.Draw());
		}
		Assert.Single(checks, c => c);
		Assert.InRange(checks.IndexOf(true), 17, 18);
		Assert.Equal(checks.IndexOf(true), pushes.IndexOf(true));
		Assert.True(pushes.Skip(pushes.IndexOf(true)).All(p => p));
	}

	[Fact]
	public void Bullets_start_on_the_edge_of_the_spawn_rectangle()
	{
		Game(true);
		HashSet<GameObject> seen = new HashSet<GameObject>(Engine.Live());
		for (int frame = 0; frame < 600; frame++)
		{
			if (frame % 60 == 0) Player.SetInvincible();
			Program.Frame();
			foreach (GameObject g in Engine.Live().Where(g => g.guiTexture != null && g.name.StartsWith("Emit") && !g.name.StartsWith("EmitPink")).ToArray())
			{
				if (!seen.Add(g)) continue;
				Vector3 p = g.transform.position;
				// Exact equality is intended: every bullet made during the 600 frames must start
				// exactly on one edge of the rectangle.
				Assert.True(p.x == -120 || p.x == 598 || p.y == -120 || p.y == 438);
				Assert.InRange(p.x, -120, 598);
				Assert.InRange(p.y, -120, 438);
			}
		}
		Assert.True(seen.Count > 20);
	}

	/// <summary>An item appears under the crosshair, as ItemGenerator makes one, and is picked up.</summary>
	private static void PickUp(System.Func<ItemGenerator, GameObject> prefab)
	{
		Game(true);
		// createdItem is set as ItemGenerator sets it, so the game treats the clone as its current
		// item.
		ItemGenerator.createdItem = (GameObject)UnityEngine.Object.Instantiate(prefab(Find("ItemGenerator").GetComponent<ItemGenerator>()), new Vector3(232, 152, 0), Quaternion.identity);
		Program.Frame();
	}

	[Fact]
	public void Slow_time_holds_the_bullets_and_wears_off_in_five_seconds()
	{
		PickUp(items => items.TimeStopPref);
		Assert.Null(ItemGenerator.createdItem);
		// Right after pickup the speed factor is 0. It is near 0.5 at 2.5 s and back at 1 by 5.1
		// s.
		Assert.Equal(0f, BulletSpeed.GetSpeed());
		GameObject bullet = Find("Emit Texture Object1");
		Vector2 start = Centre(bullet);
		Wait(0.5f);
		Assert.True(Vector2.Distance(start, Centre(bullet)) < 5);
		Wait(2f);
		Assert.InRange(BulletSpeed.GetSpeed(), 0.49f, 0.51f);
		Wait(2.6f);
		Assert.Equal(1f, BulletSpeed.GetSpeed());
	}

	[Fact]
	public void Shield_keeps_the_round_going_and_its_barrier_flashes_at_the_end()
	{
		PickUp(items => items.shildPref);
		Program.Frame();
		Assert.True(Player.IsInvincible());
		GameObject barrier = Find("BarrierMesh");
		// At 2.9 s the barrier shows. Over the next 100 frames it is both shown and hidden while
		// the round goes on, and by about 4.6 s it is destroyed.
		Wait(2.9f);
		Assert.True(barrier.renderer.enabled);
		HashSet<bool> shown = new HashSet<bool>();
		for (int i = 0; i < 100; i++)
		{
			Program.Frame();
			shown.Add(barrier.renderer.enabled);
		}
		Assert.Equal(2, shown.Count);
		Assert.True(EmmiterScript.play);
		Wait(0.5f);
		Assert.False(Player.IsInvincible());
		Assert.True(barrier == null);
	}

	[Fact]
	public void Tilt_steers_once_the_opening_fade_is_over()
	{
		// The flag is cleared right after Load and tilt still steers, so Load is where it takes
		// effect. Clearing it keeps later tests on keys.
		Scenes.useAccelerometer = true;
		Engine.Load(1);
		Scenes.useAccelerometer = false;
		UnityEngine.Object.Destroy(Find("Emmiter"));
		GameObject ball = Find("Ball");
		Input.acceleration = new Vector3(0, -1, 0);
		Wait(0.9f);
		Assert.Equal(0f, ball.transform.position.x);
		Wait(0.5f);
		Assert.True(ball.transform.position.x > 1);
		Assert.Equal(0f, ball.transform.position.z);
	}

	[Fact]
	public void Quit_dialog_leaves_the_pause_overlay_paused()
	{
		Game(true);
		Click(240, 160);
		Program.Key(KeyCode.Escape);
		// Escape twice over the pause overlay opens and closes the quit dialog, and the game must
		// stay paused rather than resume.
		Program.Key(KeyCode.Escape);
		Assert.True(EmmiterScript.pause);
		Assert.False(Device.bBackKey);
	}
}
