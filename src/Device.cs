using UnityEngine;

/// <summary>
/// What the screens ask of the device: its language, whether the quit dialog is up, and the
/// 480x320 reference layout scaled to the real screen.
/// </summary>
public class Device
{
	public static bool bBackKey;

	private static Device instance = new Device();

	public static Device Instance
	{
		get { return instance; }
	}

	public bool IsEnglish
	{
		get { return Application.systemLanguage == SystemLanguage.English; }
	}

	public float ScreenWidth(float width)
	{
		return width * Screen.width / 480f;
	}

	public float ScreenHeight(float height)
	{
		return height * Screen.height / 320f;
	}

	public Rect ScreenToResolution(Rect rect)
	{
		return new Rect(ScreenWidth(rect.x), ScreenHeight(rect.y), ScreenWidth(rect.width), ScreenHeight(rect.height));
	}
}
