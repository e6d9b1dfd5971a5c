/*
 * Runs the same homing bullet as GreenBulletScript but steers harder: each 0.1 s SetDir adds half
 * a unit vector toward CrossHairPositioner.pos, and Update steps only once 0.02 s has gathered.
 * Position lives in the GUITexture's pixelInset, an optional mesh copy follows it on the ground
 * plane, and a hit stops EmmiterScript and the Timer's TimerScript unless Player is invincible.
 */
using UnityEngine;

public class GreenBulletScript2 : MonoBehaviour {
  public GameObject mesh;
  public GameObject emmiter;
  public GameObject crossHair;
  public GameObject Timer;
  
  CrossHairPositioner plane;
  GUITexture tex;
  Vector3 dir;
  EmmiterScript emiiterScript;
  Vector2 curPos;
  float halfWidth;
  float halfHeight;
  
  public float speed = 0.0f;
  
  float eTime = 0.0f;
  
  Vector3 meshDir;
  
  static Quaternion defaultAngle = Quaternion.Euler(90, 0, 0);

  // Use this for initialization
  void Start () {
    if(mesh != null) {
      mesh = Instantiate(mesh) as GameObject;
      mesh.name = "GreenBullet2";
      Invoke("SetTrail", 0.5f);
    }
  	tex = GetComponent<GUITexture>();
  	// Width and height are read before pixelInset is moved; only x and y change below, so the
  	// halves stay valid.
  	halfWidth = tex.pixelInset.width * 0.5f;
  	halfHeight = tex.pixelInset.height * 0.5f;

  	Rect pixelRect = tex.pixelInset;
    pixelRect.x = transform.position.x;
    pixelRect.y = transform.position.y;
    tex.pixelInset = pixelRect;
  	transform.position = Vector3.zero;
  	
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

    // For a target at a right angle, dir (1, 0) becomes (1, 0.5) normalized, a turn of about 27
    // degrees in one tick.
    dir += middle * 0.5f;
    dir.Normalize();

    meshDir = dir;
    meshDir.z = meshDir.y;
    // meshDir turns screen (x, y) into ground-plane (x, 0, y); the mesh is first tilted 90 degrees
    // about X, then its forward axis is turned onto meshDir.
    meshDir.y = 0;
    if(mesh != null) mesh.transform.localRotation = Quaternion.FromToRotation(Vector3.forward, meshDir) * defaultAngle;
  }

  bool IsCrash() {
  	Vector2 bulletCenter = new Vector2(CrossHairPositioner.pos.x, CrossHairPositioner.pos.y);
    float correctMagnitude = 0.0f;
    if(Player.IsInvincible()) { correctMagnitude = 12.0f; }
  	return (Vector2.Distance(bulletCenter, curPos) < (CrossHairPositioner.GetDist() + correctMagnitude));
  }
  
  // Update is called once per frame
  void Update () {
    eTime += Time.deltaTime;
    if(eTime > 0.02f) {
    	if(IsCrash()) {
        if(!Player.IsInvincible()) {
          EmmiterScript.Stop(dir);
          TimerScript ts = Timer.GetComponent<TimerScript>();
          ts.Stop();
        }
    		// On a hit the bullet is removed either way, and OnDisable then destroys its mesh
    		// copy.
    		Destroy(this.gameObject);
    	} else {
    		// While paused the bullet stays put, but eTime is still cleared below, so paused time
    		// is not added to the next step.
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
