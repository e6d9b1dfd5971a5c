/*
 * Fades a full-screen panel and a button through four states advanced from Update: fade both in,
 * wait for a touch or mouse click, brighten the button, then fade both out. When the panel alpha
 * reaches zero it calls EmmiterScript.Pause, sets playState to Play and destroys this component,
 * leaving the GameObject in place.
 */
using UnityEngine;

public class ContinueButton : MonoBehaviour 
{
    public float       defaultAlpha = 0.33f;
    public float       effectAlpha = 0.45f;
    public GUITexture  panel;
    public GUITexture  button;
    private float      alpha;
    private int        state;

    void Awake()
    {
        // The panel inset covers the whole screen, and the button keeps its own size with its
        // lower-left corner at the screen centre.
        panel.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        button.pixelInset = new Rect(Screen.width*0.5f, Screen.height*0.5f, button.pixelInset.width, button.pixelInset.height);  
    }

	void Start()
    {
        alpha = 0;
	}
	
	void Update()
    {
        switch(state)
        {
            case 0:

                // Alpha rises by defaultAlpha * 3.5 per second, so with 0.33 it passes 0.33 after
                // about 0.29 s, while the button follows at half the panel's alpha.
                alpha += defaultAlpha*Time.deltaTime * 3.5f;

                Color col = panel.color;
                col.a = alpha;
                panel.color = col;

                Color btnCol = button.color;
                btnCol.a = alpha*0.5f;
                button.color = btnCol;
                        
                if (alpha > defaultAlpha)
                {
                    state = 1;
                    alpha = defaultAlpha;
                }

                break;

            case 1:

                if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
                {
                    state = 2;
                }

                break;

            case 2:

                // alpha carries over from state 0 at defaultAlpha, so the button climbs from 0.33
                // to 0.45 at 2.25 per second, in roughly 0.05 s.
                alpha += effectAlpha*Time.deltaTime*5;

                Color btnDefaultCol = button.color;
                btnDefaultCol.a = alpha;
                button.color = btnDefaultCol;
                
                if (alpha > effectAlpha)
                {
                    state = 3;
                    alpha = 0;
                }
                
                break;

            case 3:
    
                Color col2 = panel.color;
                Color btnCol2 = button.color;
                // Both fade at five times their target alpha per second, so the panel empties from
                // 0.33 in about 0.2 s. Only the panel's alpha decides when fading ends.
                col2.a -= defaultAlpha *5*Time.deltaTime;
                btnCol2.a -= effectAlpha*5*Time.deltaTime;

                if ( col2.a <= 0)
                {
                    col2.a = 0;
                    btnCol2.a = 0;
                    panel.color = col2;
                    button.color = btnCol2;
                    EmmiterScript.Pause();
                    EmmiterScript.playState = PlayState.Play;
                    Destroy(this);
                }
                else
                {
                    panel.color = col2;
                    button.color = btnCol2;
                }
                
                break;
        }
	}
}
