/*
 * Builds the title screen: it fixes landscape orientation, keeps the screen from dimming, clones
 * two check buttons and one push button placed by screen fractions, and picks the title texture by
 * language. OnGUI requests scene 1, 2 or 3 through openPanel for start, record or credit.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
    public CheckEffectButton   checkEffectButton;
    public PushEffectButton    pushEffectButton;
    public OpenPanel           openPanel;

    public Texture creditPushImage;
    public Texture creditButtonImage;

    private CheckEffectButton  start;
    private CheckEffectButton  myRecord;
    private PushEffectButton   credit;

	void Start () 
    {
        iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
        iPhoneSettings.screenCanDarken = false;

        start    = Instantiate(checkEffectButton) as CheckEffectButton;
        myRecord = Instantiate(checkEffectButton) as CheckEffectButton;
        credit   = Instantiate(pushEffectButton)  as PushEffectButton;

        start.rect    = new Rect(Adjuster.Width(0.6958333f), Adjuster.Height(0.609375f), Adjuster.Width(0.2375f), Adjuster.Height(0.13125f));
        myRecord.rect = new Rect(Adjuster.Width(0.575f), Adjuster.Height(0.803125f), Adjuster.Width(0.3958f), Adjuster.Height(0.1156f));
        credit.rect   = new Rect(Adjuster.Width(0.912f), Adjuster.Height(0.01f), Adjuster.Width(0.08f), Adjuster.Height(0.106f));
        
        // Start and record have no image of their own, so only their hit area and check image show
        // over the title art; credit gets its image just below.
        start.buttonImage    = null;
        myRecord.buttonImage = null;
        credit.buttonImage   = null;

        credit.checkImage    = creditPushImage;
        credit.buttonImage   = creditButtonImage;

        GUITexture title = GetComponent<GUITexture>();
        title.pixelInset = new Rect(0, 0, Screen.width, Screen.height);

        if(Device.Instance.IsEnglish == true)
        {
            guiTexture.texture=TextureMgr.GetInstance().GetTex("Title/Eng/title");
        }
        else
        {
            guiTexture.texture=TextureMgr.GetInstance().GetTex("Title/title");
        }
	}
	
	void OnGUI()
    {
        if (Device.bBackKey) return;

        // The else-if chain stops at the first button that returns true, so later buttons are not
        // drawn in that pass. The credit button is drawn only when the language is not English.
        if (!openPanel.IsLoading())
        {
            if (start.Draw())
            {
                openPanel.LoadNext(1);
            }
            else if (myRecord.Draw())
            {
                openPanel.LoadNext(2);
            }
            else if (Device.Instance.IsEnglish == false && credit.Draw())
            {
                openPanel.LoadNext(3);
            }
        }
	}

}
