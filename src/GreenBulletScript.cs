/*
 * Moves one homing bullet as a GUITexture in screen pixels and mirrors it with an optional 3D mesh
 * on the ground plane. Every 0.1 s SetDir bends dir slightly toward CrossHairPositioner.pos;
 * Update steps Move in slices of at least 0.00811 s and, on a hit, calls Stop on EmmiterScript and
 * the Timer's TimerScript unless Player is invincible.
 */
using UnityEngine;

public class GreenBulletScript : MonoBehaviour {
  public GameObject mesh;
  public GameObject emmiter;
  public GameObject clossHair;
  public GameObject Timer;
  
  public float speed = 0.0f;
  
  GUITexture tex;
  Vector3 dir;
  Vector2 curPos;
  float halfWidth;
  float halfHeight;
  float eTime = 0.0f;
  Vector3 meshDir;
  
  static Quaternion defaultAngle = Quaternion.Euler(90, 0, 0);
  // Use this for initialization
  void Start () {
    if(mesh != null) {
      // The prefab reference is replaced by its instance, so SetTrail, Move and OnDisable act on
      // this bullet's own copy.
      mesh = Instantiate(mesh) as GameObject;
      mesh.name = "GreenBullet";
      Invoke("SetTrail", 0.5f);
    }
  	tex = GetComponent<GUITexture>();
    Rect pixelRect = tex.pixelInset;
    pixelRect.x = transform.position.x;
    pixelRect.y = transform.position.y;
    tex.pixelInset = pixelRect;
  	// The spawn point now lives in pixelInset and the transform sits at zero, so pixelInset holds
  	// pixels measured from the screen's bottom-left corner.
  	transform.position = Vector3.zero;
  	
  	halfWidth = tex.pixelInset.width * 0.5f;
  	halfHeight = tex.pixelInset.height * 0.5f;
  	
  	Vector3 start = new Vector3(tex.pixelInset.x, tex.pixelInset.y,0);
  	Vector3 end = new Vector3(CrossHairPositioner.pos.x, CrossHairPositioner.pos.y, 0);
  	dir = end - start;
  	dir.Normalize();

    InvokeRepeating("SetDir", 0.1f, 0.1f);

  	curPos = new Vector2(tex.pixelInset.x + halfWidth, tex.pixelInset.y + halfHeight);
  }

  void SetTrail() {
    TrailRenderer tr = mesh.GetComponent<TrailRenderer>();
    tr.enabled = true;
  }
  
  void SetDir() {
  	Vector3 start = new Vector3(tex.pixelInset.x, tex.pixelInset.y,0);
  	Vector3 end = new Vector3(CrossHairPositioner.pos.x, CrossHairPositioner.pos.y, 0);
  	Vector3 middle = end - start;
  	middle.Normalize();
    // Adding 0.12 of a unit vector toward the crosshair and renormalizing turns the bullet only
    // partly each tick; a target at a right angle bends dir by about 7 degrees.
    dir += middle * 0.12f;
    dir.Normalize();

    meshDir = dir;
    meshDir.z = meshDir.y;
    meshDir.y = 0;
    if(mesh != null) mesh.transform.localRotation = Quaternion.FromToRotation(Vector3.forward, meshDir) * defaultAngle;
  }

  bool IsCrash() {
  	Vector2 bulletCenter = new Vector2(CrossHairPositioner.pos.x, CrossHairPositioner.pos.y);
    float correctMagnitude = 0.0f;
    // While invincible the hit radius grows by 12 pixels, but a hit then only removes the bullet.
    if(Player.IsInvincible()) { correctMagnitude = 12.0f; }
  	return (Vector2.Distance(bulletCenter, curPos) < (CrossHairPositioner.GetDist() + correctMagnitude));
  }
  
  // Update is called once per frame
  void Update () {
    eTime += Time.deltaTime;
    // eTime gathers frame time until it passes the threshold; Move uses that whole span as its
    // step, then it resets.
    if(eTime > 0.00811f) {
    	if(IsCrash()) {
        if(!Player.IsInvincible()) {
          EmmiterScript.Stop(dir);
          TimerScript ts = Timer.GetComponent<TimerScript>();
          ts.Stop();
        }
    		Destroy(this.gameObject);
    	} else {
    		if(EmmiterScript.IsPlay()) { Move(); }
    	}
        
      eTime = 0;
    }
  }
  
  void Move() {
  	Rect pixelRect = tex.pixelInset;
  	pixelRect.x += dir.x * speed * eTime * BulletSpeed.GetSpeed(); 
  	pixelRect.y += dir.y * speed * eTime * BulletSpeed.GetSpeed(); 
  	
  	tex.pixelInset = pixelRect;
  	curPos = new Vector2(tex.pixelInset.x + halfWidth, tex.pixelInset.y + halfHeight);

    if(mesh != null) {
      Vector3 meshPos = mesh.transform.position;
      // Pixel (240, 160) lands on world (0, -60, 0) and each pixel away shifts 0.27 units, so x =
      // 340 gives 27.
      meshPos.x = (curPos.x - 240) * 0.27f;
      meshPos.y = -60;
      meshPos.z = (curPos.y - 160) * 0.27f;
      mesh.transform.position = meshPos;
    } 
  }
  
    void OnDisable() {
        if (mesh != null) {
            Destroy(mesh);
            mesh = null;
        }
    }
}
