/*
 * Runs the in-game overlay. While EmmiterScript.play is false it draws the result screen, showing
 * the time from TimerScript, a new-best image and retry and exit buttons, and runs Save once.
 * While play is true and not paused, a touch or click calls EmmiterScript.Pause and spawns the
 * continue overlay, whose ContinueButton later calls Pause again and sets playState to Play.
 */
using UnityEngine;

public class RestartScript : MonoBehaviour 
{
    public GameObject timer;
    public GameObject continueButton;
    
    // Achievement
    public GameObject Achievements;
    
    public Texture retryButtonImage;
    public Texture saveButtonImage;
    public Texture exitButtonImage;
    public Texture exitButtonPushImage;

    public Texture breakImage;
    public CheckEffectButton checkEffectButton;
    public PushEffectButton  pushEffectButton;

    private CheckEffectButton retryButton;
    private PushEffectButton  exitButton;

    public GUISkin skin;

    TimerScript timerScript;

    private bool opening;
    private float eTime;

    private float bestRecord;

    private float recordWidth;

    private bool breakScore;

    private bool saveFinish;

	void Start() 
    {
        GameObject tempObj = Instantiate(continueButton, Vector3.zero, Quaternion.identity) as GameObject;
        Destroy(tempObj);

        timerScript = timer.GetComponent<TimerScript>();
        opening = true;

        retryButton = Instantiate(checkEffectButton) as CheckEffectButton;
        exitButton  = Instantiate(pushEffectButton)  as PushEffectButton;  

        retryButton.rect = new Rect(Adjuster.Width(0.381f), Adjuster.Height(0.36f), Adjuster.Width(0.28f), Adjuster.Height(0.3f));

        exitButton.rect  = new Rect(Adjuster.Width(0.86f), 0, Adjuster.Width(0.14f), Adjuster.Height(0.18f));

        retryButton.buttonImage = retryButtonImage;
        exitButton. buttonImage = exitButtonImage;
        exitButton. checkImage  = exitButtonPushImage;

        // The best time is read from the record1 key, the first row of the record screen.
        bestRecord = PlayerPrefs.GetFloat("record1");
        breakScore = false;

        ItemGenerator.itemRepeat = true;
    }

    void OnGUI()
    {
        if (Device.bBackKey) return;

        if (!EmmiterScript.play)
        {
            eTime += Time.deltaTime;

            GUI.skin = skin;
            GUI.contentColor = Color.black;

            if (breakScore) GUI.DrawTexture(new Rect(Adjuster.Width(0.356f), Adjuster.Height(0.6f), Adjuster.Width(0.354f), Adjuster.Height(0.365f)), breakImage);

            // recordWidth is 0 until it is measured 0.5 s into the result screen, so the label
            // starts with zero width at 0.52 of the screen.
            GUI.Label(new Rect(Adjuster.Width(0.52f) - recordWidth/2.0f, Adjuster.Height(0.14f), recordWidth, Adjuster.Height(0.13f)), timerScript.GetRecord() + " sec");

            if (!Device.bBackKey && retryButton.Draw())
            {
                // Before scene 1 reloads, any item held in ItemGenerator.createdItem is sent
                // DestroyItem down its hierarchy.
                if (ItemGenerator.createdItem != null) ItemGenerator.createdItem.BroadcastMessage("DestroyItem");
                Application.LoadLevel(1);
            }

            if (exitButton.Draw() && !Device.bBackKey)
            {
                Application.LoadLevel(0);
            }

            if (opening && eTime > 0.5f)
            {
                opening = false;

                GUIStyle fontStyle = new GUIStyle();
                Font defaultFont = new Font();
                fontStyle.font = defaultFont;

                recordWidth = fontStyle.CalcSize(new GUIContent(timerScript.GetRecord() + " sec")).x;
            }

            if (!saveFinish) Save();
        }
        else if (!EmmiterScript.pause)
        {
            if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
            {
                // playState follows whatever EmmiterScript.pause holds after the Pause call: Stop
                // if paused and Play otherwise.
                EmmiterScript.Pause();

                if (EmmiterScript.pause)
                {
                    EmmiterScript.playState = PlayState.Stop;
                }
                else
                {
                    EmmiterScript.playState = PlayState.Play;
                }

                Instantiate(continueButton, Vector3.zero, Quaternion.identity);
            }
        }
    }

    void Save()
    {
        // GetRecord returns text such as "12.35" written with an invariant decimal point, so
        // parsing with the invariant culture reads it back as 12.35 under any locale.
        float currentRecord = float.Parse(timerScript.GetRecord(), System.Globalization.CultureInfo.InvariantCulture);
      
        Achievements.SendMessage("SetScore", currentRecord);

        // Save only reports the score to Achievements and compares it with bestRecord. A higher
        // value turns on the new-best image, and saveFinish limits this to one run.
        if ( currentRecord > bestRecord)
        {
            bestRecord = currentRecord;
            breakScore = true;
        }
    
        saveFinish = true;
    }
}
