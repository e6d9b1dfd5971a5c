/*
 * Moves a GUITexture by the horizontal and vertical input axes at speed pixels per second. It
 * clamps inset x to 0–464 and y to 0–304, then copies the result into the static pos.
 */
using UnityEngine;

public class planeScript : MonoBehaviour {
	public float speed;
	
	private GUITexture tex;

 
	private static Rect pos = new Rect();

	// Use this for initialization
	void Start () {

		tex = GetComponent<GUITexture>() ;
		pos = tex.pixelInset ;

	}
	
	// Update is called once per frame
	void Update () {
		Rect rc = tex.pixelInset;
		
		rc.x += Input.GetAxis("Horizontal") * speed *  Time.deltaTime;
		rc.y += Input.GetAxis("Vertical") * speed * Time.deltaTime;

	    if (rc.x < 0) {
			rc.x = 0;
		}
	    if (rc.x > 464) {
			rc.x = 464;
		}
	    if (rc.y < 0) {
			rc.y = 0;
		}
	    if (rc.y > 304) {
			rc.y = 304;
		}
	    
		tex.pixelInset = rc;
		pos = tex.pixelInset ;
	}
}
