/*
 * Shows a full-screen credits panel with a back button cloned from a prefab into the top-right
 * corner. Once that button reports true, scene 0 is requested through openPanel; this is skipped
 * while loading or while Device.bBackKey is set.
 */
using UnityEngine;

public class Credit : MonoBehaviour 
{
    public PushEffectButton backButton;
    
    public Texture buttonImage;
    public Texture pushImage;

    public OpenPanel openPanel;

	// Use this for initialization
	void Start () 
    {
        backButton = Instantiate(backButton) as PushEffectButton;
        backButton.rect = new Rect(Adjuster.Width(0.862f), 0, Adjuster.Width(0.14f), Adjuster.Height(0.18f));
        backButton.buttonImage = buttonImage;
        backButton.checkImage = pushImage;
        GUITexture panel = GetComponent<GUITexture>();
        panel.pixelInset = new Rect(-(Screen.width / 2), -(Screen.height / 2), Screen.width, Screen.height);
	}
	
	void OnGUI()
    {
        if (Device.bBackKey) return;

        if (!openPanel.IsLoading() && backButton.Draw())
        {
            openPanel.LoadNext(0);
        }
	}
}
