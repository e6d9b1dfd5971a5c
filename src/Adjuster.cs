using UnityEngine;

public class Adjuster : MonoBehaviour {

    /// <summary>
    /// Converts a fraction of the screen to whole pixels, truncated; Width(0.5f) on a 480-wide
    /// screen gives 240.
    /// </summary>
    static public int Width(float width)
    {
        return (int)(Screen.width * width);
    }
    static public int Height(float height)
    {
        return (int)(Screen.height * height);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
