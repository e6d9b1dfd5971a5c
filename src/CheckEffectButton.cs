/*
 * An immediate-mode GUI button that has to be drawn from OnGUI on every pass. A click plays the
 * attached AudioSource and enters a check state, in which a check image is drawn over the button.
 * Once checkingTime has built up, Draw returns true on that call and the button goes back to idle.
 */
using UnityEngine;

public class CheckEffectButton : MonoBehaviour 
{
    public Texture buttonImage;
    public Rect rect;
    public Texture checkImage;
    private float checkingTime = 0.3f;
    public GUISkin skin;

    private bool check;
    private bool effect;
    private float eTime;
    private AudioSource sound;

    public bool IsCheck()
    {
        return check && !effect;
    }

    public void Reset()
    {
        check = false;
        effect = false;
    }
    public void ResetCheck()
    {
        check = false;
    }

    public void Start()
    {
        Reset();
        sound = GetComponent<AudioSource>();
    }

    public bool Draw()
    {
        GUI.skin = skin;
        GUI.depth = 1;

        if (buttonImage != null)
        {                
            GUI.DrawTexture(rect, buttonImage);  
        }

        if (!check)
        {
            if (GUI.Button(rect, string.Empty))
            {
                check = true;
                effect = true;
                
                sound.Play();
            }
        }
        else
        {
            // eTime adds Time.deltaTime on each Draw call in the check state and is cleared only
            // when the timed return fires.
            eTime += Time.deltaTime;
            if (effect && eTime > checkingTime)
            {
                check = false;
                effect = false;
                eTime = 0;
                return true;
            }
             
            // The check image is 0.119 of screen width, centred horizontally on the button, with
            // its bottom edge at the button's vertical centre. At 960 px width, a button spanning
            // x 100 to 300 gives left edge round(200 - 56) = 144 and width 114.
            Rect rc = new Rect(Mathf.Round(rect.x + rect.width / 2 - Adjuster.Width(0.059f)), Mathf.Round(rect.y + rect.height / 2 - Adjuster.Height(0.15f)), Adjuster.Width(0.119f), Adjuster.Height(0.15f));
            GUI.DrawTexture(rc, checkImage); 
        }

        return IsCheck();
    }

}
