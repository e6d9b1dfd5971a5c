/*
 * Record screen: reads five saved times and their paired strings, lists the nonzero ones as rows,
 * and shows the first one large. It returns to scene 0 through openPanel when the exit button
 * reports true. recordWidth is measured once in Start so the large label can be centred.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyRecord : MonoBehaviour 
{
    public GUISkin skin;

    public PushEffectButton exitButton;

    public Texture exitButtonImage;
    public Texture exitButtonPushImage;

    public OpenPanel openPanel;

    private List<float> records;
    private List<string> registerds;

    private float recordWidth;
    private bool  start;

    private float registTime;

    private GUIStyle fontStyle = new GUIStyle();
    private Font defaultFont = new Font();

	// Use this for initialization
	void Start () 
    {
        records = new List<float>();
        registerds = new List<string>();
        Load();
        start = true;

        exitButton = Instantiate(exitButton) as PushEffectButton;
        exitButton.rect = new Rect(Adjuster.Width(0.862f), 0, Adjuster.Width(0.137f), Adjuster.Height(0.18f));
        exitButton.buttonImage = exitButtonImage;
        exitButton.checkImage = exitButtonPushImage;

        if (records.Count > 0)
        {
            fontStyle.font = defaultFont;
            // Measures the first record's text plus " sec" in the default font; with no records,
            // recordWidth stays 0.
            recordWidth = fontStyle.CalcSize(new GUIContent(records[0].ToString() + " sec")).x;
        }
        GUITexture panel = GetComponent<GUITexture>();
        panel.pixelInset = new Rect(-(Screen.width / 2), -(Screen.height / 2), Screen.width, Screen.height);
	}

    void Load()
    {
        // Keys run record1 to record5 and registerds1 to registerds5. A missing key reads as 0 or
        // an empty string, so after Start, records holds five entries.
        for (int i = 0; i < 5; ++i)
        {
            records.Add(PlayerPrefs.GetFloat("record" + (i+1).ToString()));
            registerds.Add(PlayerPrefs.GetString("registerds" + (i+1).ToString()));
        }
    }

	void OnGUI () 
	{
        GUI.skin = skin;
        GUI.contentColor = Color.black;

        registTime += Time.deltaTime;

        if (start)
        {
            float height = Adjuster.Height(0.06875f);

            GUI.skin = skin;

            for (int i = 0; i < records.Count; i++)
            {
                int Record = (int)records[i];
                // The cast truncates, so a time under one second, such as 0.7, counts as 0 and its
                // row is not drawn.
                if (Record != 0)
                {
                    float width = Adjuster.Width(70.0f);
                    float x = Adjuster.Width(0.34f);
					// Rows step down by one row height. At 640 px screen height, Height(0.06875)
					// is 44 and Height(0.593) is 379, so row 2 sits at 467.
					float y = Adjuster.Height(0.593f) + height * i ;
                    GUI.Label(new Rect(x, y , width, height), records[i].ToString());
                        
                    width = Adjuster.Width(0.27f);
                    x =  (Adjuster.Width(0.627f) - width*0.5f);  
                    GUI.Label(new Rect(x, y , 100, height), registerds[i]);
                }
            }
        }
        
        if (!openPanel.IsLoading())
        {           
            if (!Device.bBackKey && exitButton.Draw())
            {
                openPanel.LoadNext(0);
            }

            if (records.Count > 0)
            {
                float score = records[0];
                // Only a first record above 0.5 is shown large, centred on 0.75 of the screen
                // width using recordWidth.
                if (score > 0.5f)
                {
                    GUI.Label(new Rect(Adjuster.Width(0.75f) - recordWidth/2.0f, Adjuster.Height(0.235f), Adjuster.Width(0.2f), Adjuster.Height(0.2f)), records[0].ToString());
                }
            }
        }
	}
}
