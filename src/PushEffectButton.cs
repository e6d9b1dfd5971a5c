/*
 * Like the check button but latching: a click plays the attached sound and switches to drawing
 * checkImage in place of the button. Once checkingTime has passed, Draw returns true on every
 * later call until Reset is called.
 */
using UnityEngine;

public class PushEffectButton : MonoBehaviour 
{
    public Texture buttonImage;
    public Rect rect;
    public Texture checkImage;
    public GUISkin skin;

    /// <summary>
    /// Static, so every instance shares the same delay.
    /// </summary>
    private static float checkingTime = 0.3f;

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

    public void Start()
    {
        Reset();
        sound = GetComponent<AudioSource>();
    }

    public bool Draw()
    {
        GUI.skin = skin;

        if (!check)
        {
            if (buttonImage != null)
            {                
                GUI.DrawTexture(rect, buttonImage);  
            }
            if (GUI.Button(rect, string.Empty))
            {
                check = true;
                effect = true;

                sound.Play();
            }
        }
        else
        {
            eTime += Time.deltaTime;
            if (effect && eTime > checkingTime)
            {
                effect = false;
            }
            GUI.DrawTexture(rect, checkImage);
        }

        return IsCheck();
    }

}
