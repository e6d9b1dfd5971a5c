/*
 * Draws a quit dialog whenever the shared Device.bBackKey flag is set. Start picks a skin by
 * Device.Instance.IsEnglish and sizes the OK and Cancel button styles to the screen. OnGUI lays
 * out a dark backdrop, the dialog box and both buttons in 480 by 320 coordinates, which Device
 * scales to the real resolution.
 */
using UnityEngine;

public class QuitEvent : MonoBehaviour
{
	public GUISkin	quitSkin;

	protected GUIStyle	quitStyleOK;
	protected GUIStyle	quitStyleCancel;


	private void Start()
	{
		if (Device.Instance.IsEnglish)
			quitSkin = Resources.Load("Skin/ygStartMenuSkin") as GUISkin;
		else
			quitSkin = Resources.Load("Skin/KR_GUISkin") as GUISkin;

		quitStyleOK = quitSkin.GetStyle("Quit_OK");
		quitStyleOK.fixedWidth = Device.Instance.ScreenWidth(90);
		quitStyleOK.fixedHeight = Device.Instance.ScreenHeight(49);

		quitStyleCancel = quitSkin.GetStyle("Quit_Cancel");
		quitStyleCancel.fixedWidth = Device.Instance.ScreenWidth(90);
		quitStyleCancel.fixedHeight = Device.Instance.ScreenHeight(49);
	}
	
	private void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// Back toggles the dialog, so a second press closes it. During play the game pauses
			// as the dialog opens and goes on as it closes, as with Cancel.
			Device.bBackKey = !Device.bBackKey;

			if (EmmiterScript.playState == PlayState.Play)
			{
				EmmiterScript.Pause();
			}
		}
	}
	
	void OnGUI ()
	{
		if (Device.bBackKey == true)
		{
			if (Device.Instance.IsEnglish)
			{
				// The two branches differ only in the path of the dialog box texture.
				GUI.DrawTexture(Device.Instance.ScreenToResolution(new Rect(0,0,480,320)), TextureMgr.GetInstance().GetTex("Quit/bg_black"));
				GUI.DrawTexture(Device.Instance.ScreenToResolution(new Rect(140,105,200,110)), TextureMgr.GetInstance().GetTex("Quit/Eng/end_bt_bg"));
			}
			else
			{
				GUI.DrawTexture(Device.Instance.ScreenToResolution(new Rect(0,0,480,320)), TextureMgr.GetInstance().GetTex("Quit/bg_black"));
				GUI.DrawTexture(Device.Instance.ScreenToResolution(new Rect(140,105,200,110)), TextureMgr.GetInstance().GetTex("Quit/end_bt_bg"));
			}

			if(GUI.Button(Device.Instance.ScreenToResolution(new Rect(147,159,90,49)),string.Empty, quitStyleOK))
			{
				// OK ends the application; in the editor, Application.Quit does nothing.
				Application.Quit();
			}

			if(GUI.Button(Device.Instance.ScreenToResolution(new Rect(242,159,90,49)),string.Empty, quitStyleCancel))
			{
				// Cancel clears the flag the same way a second Back press does, and calls Pause
				// again during play.
				Device.bBackKey = !Device.bBackKey;

				if (EmmiterScript.playState == PlayState.Play)
				{
					EmmiterScript.Pause();
				}
			}
		}
	}			
}
