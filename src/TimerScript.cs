/*
 * Counts play time while EmmiterScript.IsPlay() is true and Stop has not been called, and shows it
 * as seconds with two decimals in the attached GUIText. The last formatted text stays in a static
 * field for GetRecord after the display is cleared.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour 
{
    private GUIText gui;
    private float   labTime;
    private static bool stop;
    private static string eTime;
    private static float fTime;

    void Start() 
    {
        //keep this variable as a reference
        gui = GetComponent<GUIText>();
        gui.material.color = Color.black;
        Reset();
    }

    void Reset() 
    {
        stop = false;
        labTime = 0;
        fTime = 0.0f;
    }

    public void Stop()
    {
        stop = true;
    }

    float GetTime()
    {
        return fTime;
    }

    public string GetRecord()
    {
        return eTime;
    }

    void Update()
    {
        if (!stop && EmmiterScript.IsPlay())
        {
            labTime += Time.deltaTime;
            // For 12.347 s: time rounds to 12.35, num1 is 12 and num2 rounds to 0.35. str is then
            // "0.35", and its Substring(1, 3), ".35", gives "12.35".
            float time = Mathf.Round(labTime * 100.0f) / 100.0f; 
            float num1 = Mathf.Floor(time);
            float num2 = time - num1;
            num2 = Mathf.Round(num2 * 100) / 100;
            string str = num2.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Pads short fractions to two digits: 0 prints as "0" and becomes "0.00", and 0.5
            // prints as "0.5" and becomes "0.50".
            if (str.Length < 2)
            {
                str += ".00";
            }
            else if (str.Length < 4)
            {
                str += "0";
            }
            
            eTime = num1.ToString() + str.Substring(1, 3);
            gui.text = eTime + " sec";
            fTime = labTime; 
        }
        else
        {
            gui.text = string.Empty;
        }
    }
}
