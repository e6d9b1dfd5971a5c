using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host as a user does, with empty records, no input and a language that shows the
/// credit button; the tests drive its frames and input.
/// </summary>
public abstract class Play : IDisposable
{
	protected Play()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		Input.axes.Clear();
		Input.acceleration = Vector3.zero;
		Input.touches = new Touch[0];
		Device.bBackKey = false;
		EmmiterScript.playState = PlayState.Play;
		Engine.quit = false;
		Engine.log.Clear();
		CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Program.Start(false);
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.path);
	}

	protected static void Wait(float seconds) { Program.Wait(seconds); }
	protected static void Click(float x, float y) { Program.Click(x, y); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static bool Shows(string text) { return GUI.list.Any(g => g.Contains(text)); }
	protected static int Count(string prefix) { return Engine.Live().Count(g => g.name.StartsWith(prefix)); }

	/// <summary>The game level, faded in, with the emitter removed where no bullet is wanted.</summary>
	protected static void Game(bool bullets)
	{
		Engine.Load(1);
		if (!bullets) UnityEngine.Object.Destroy(Find("Emmiter"));
		Wait(1.1f);
		Engine.log.Clear();
	}

	/// <summary>Plays on until a bullet ends the round.</summary>
	protected static void PlayToTheFirstHit()
	{
		for (int i = 0; i < 1200 && EmmiterScript.play; i++) Program.Frame();
		Assert.False(EmmiterScript.play);
	}

	protected static Vector2 Centre(GameObject g)
	{
		Rect r = g.GetComponent<GUITexture>().pixelInset;
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}
}
