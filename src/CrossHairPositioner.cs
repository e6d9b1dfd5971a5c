/*
 * Each frame places its GUITexture over the ball by mapping the ball's position on the board into
 * a 480 by 320 pixel frame, and keeps the texture centre in the static pos for other code.
 */
using UnityEngine;

public class CrossHairPositioner : MonoBehaviour 
{
    public GameObject ball;
    public GameObject board;

    public static float      addDist;
    public static Rect       pos = new Rect();

	void Start() 
    {
        transform.position = new Vector3(0, 0, 0);
	
        pos = guiTexture.pixelInset;

        addDist = 0.0f;
	}
	
    void Update() 
    {
        Rect rc = guiTexture.pixelInset; 

        // A ball at the board's centre, x = 0, gives 0.5 * 480 - 8 = 232.
        rc.x = (ball.transform.position.x / board.transform.localScale.x + 0.5f)* 480f - 8;
        rc.y = (ball.transform.position.z / board.transform.localScale.z + 0.5f)* 320f - 8;
        guiTexture.pixelInset = rc;
        pos.x = guiTexture.pixelInset.x + guiTexture.pixelInset.width  * 0.5f;
        pos.y = guiTexture.pixelInset.y + guiTexture.pixelInset.height * 0.5f;
    }

    public static float GetDist()
    {       
        return pos.width * 0.5f - 1;
    }
}
