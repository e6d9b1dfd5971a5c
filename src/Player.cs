/*
 * Places the player model on a ground plane at y = -60 at a point mapped from
 * CrossHairPositioner.pos, turns it toward its direction of travel and plays run or idle by how
 * far it moved. When EmmiterScript.play becomes false it enters death once and moves the spawned
 * Boom to the player. After that the model tumbles along EmmiterScript.crashDir, or slides away
 * diagonally while EmmiterScript.ending is set. While alive, the main camera eases toward the
 * player within fixed bounds. A static timer started by SetInvincible shows a barrier mesh that
 * follows the crosshair and blinks during its last two seconds.
 */
using UnityEngine;
public class Player : MonoBehaviour {
	public GameObject player ;
	public GameObject playerPrefs ;
	public Boom boom;
    public GameObject BarrierPref;
    public AudioClip dieSound;
    public AudioClip accelerateSound;

	private Camera cam ;
	private Plane stage ;
	private Animation ani ;
	private float angle ;
	private bool death ;
	private float eTime ;
	private float dTime ;
	private Vector3 lastTracePos ;
	private AudioSource sound;
	private float beforeDist;

	private static float invincibleTime;

    public static Vector3 curPos;
	void Start() {
		GameObject pobj = Instantiate( playerPrefs, transform.position, transform.rotation) as GameObject ;
		pobj.transform.parent = this.transform ;
		sound = GetComponent<AudioSource>();

		// The Boom is parked far off-screen until death moves it to the player.
		boomInstance = Instantiate (boom, new Vector3(0, 1000, 1000), Quaternion.identity) as Boom ;

		GameObject wkcam = GameObject.Find("Main Camera") ;
		cam = wkcam.camera;
		stage = new Plane(new Vector3(0,1,0),new Vector3(0,-60f,0)) ;
		
		ani = GetComponentsInChildren<Animation>()[0] ;

		death = false ;

		lastTracePos = new Vector3(0,-60f,0f) ;
		beforeDist = 0;
		invincibleTime = 0f ;
	}
	
	public static int count ;

	public static bool IsInvincible() {
		return invincibleTime > 0.003f;
		}

	public static void SetInvincible() {
		invincibleTime = 5.0f ;
	}

	private bool bEnable;
	private float time;
    private Boom boomInstance;
	private static GameObject BarrierMesh;

	void Update () {
		dTime += Time.deltaTime ;
		// The timer keeps falling below zero every frame, so IsInvincible compares against a small
		// positive threshold rather than zero.
		invincibleTime -= Time.deltaTime ;
        curPos = this.transform.position;

		// プレイヤーの状態
		if(!death && EmmiterScript.play == false) {
			boomInstance.transform.position = this.transform.position;
			boomInstance.CreateTrace(EmmiterScript.crashDir);
			ani.CrossFade("idle") ;
			eTime = 0f ;
			death = true;
			sound.clip = dieSound;
			sound.Play();
		} else if(death) {
			if(EmmiterScript.ending) {
				transform.position -= (new Vector3(1,1,1)) *  Time.deltaTime * 3000; 
			} else {
			eTime += Time.deltaTime ;
			transform.position += eTime * 1.5f * EmmiterScript.crashDir ;
			float tw = eTime * 500 ;
			transform.localRotation = Quaternion.Euler(tw,tw,tw) ;
			}
		}

		// 自機の構成
		else {
			// Movement is applied at most once per 0.02 s of accumulated time, and dTime is reset
			// afterwards.
			if (dTime > 0.02f) {
				float ofsX = 0.27f;
				float ofsZ = 0.27f;

				// Crosshair (240,160) maps to the world origin. For example, a crosshair x of 340
				// gives (340 - 240) * 0.27 = 27 on x.
				Vector3 newpos = new Vector3((CrossHairPositioner.pos.x - 240) * ofsX, -60f, (CrossHairPositioner.pos.y - 160) * ofsZ);
				float dist = (Vector3.Distance(newpos, curPos));
				if(dist != 0){
					Vector3 dir = newpos - curPos;
					dir.y = 0;
					dir = dir.normalized;
					
					angle = Vector3.Angle(new Vector3(0,0,1),dir) ;
					// Vector3.Angle is unsigned (0 to 180), so it is negated when the target lies
					// to the left to get a signed yaw.
					if(newpos.x < curPos.x) {
						angle = -angle ;
					}
					float speed = dist * 10.0f;
					// 移動速度
					if (dist > 0.50625f) {
						ani.CrossFade("run") ;
						if(dist - beforeDist > 1.0f && sound.isPlaying == false) {
							sound.clip = accelerateSound;
							sound.Play();
						}
					} else {
						ani.CrossFade("idle") ;
					}
					beforeDist = dist;

					// 自機の角度更新（急に方向変えると不味い）
					transform.localRotation = Quaternion.Slerp(transform.localRotation,Quaternion.Euler(0,angle,0),dTime * speed);

					// 自機情報更新
					transform.position = newpos ;
				}
				dTime = 0 ;
			}
		} 

		// カメラの位置更新
		if (death == false) {
			// Each frame the camera covers Time.deltaTime * 1.5 of the remaining gap, then its
			// height is fixed and x and z are clamped.
			cam.transform.position += (transform.position - cam.transform.position) * Time.deltaTime * 1.5f ;
			Vector3 tmp = cam.transform.position ;
			tmp.y = 18 ;
			if(tmp.z > 24) tmp.z = 24 ;
			if(tmp.z < -24) tmp.z = -24 ;
			if(tmp.x < -33) tmp.x = -33 ;
			if(cam.transform.position.x > 33) tmp.x = 33 ;
			cam.transform.position = tmp ;
		}

  		if (IsInvincible() == false) {
			if (BarrierMesh != null) {
				Destroy (BarrierMesh);
				BarrierMesh = null;
				bEnable = false;
			}
		}

		if (IsInvincible() && BarrierMesh == null) {
			BarrierMesh = Instantiate (BarrierPref, player.transform.position, Quaternion.identity) as GameObject;
			BarrierMesh.transform.localScale = new Vector3(8,8,8);
			BarrierMesh.name = "BarrierMesh";
		}

		if (BarrierMesh != null) {
			Vector3 pos = BarrierMesh.transform.position;
			pos.x = (CrossHairPositioner.pos.x - 240) * (0.27f);
			pos.y = -60f;
			pos.z = (CrossHairPositioner.pos.y - 160) * (0.27f);
			BarrierMesh.transform.position = pos;
		}

		if (BarrierMesh != null) {
			if (invincibleTime <= 2.0f) {
				// Visibility flips each time the timer drops another 0.1 s, which makes the
				// barrier blink before it expires.
				if (Mathf.Abs(invincibleTime - time) >= 0.1f){
					time = invincibleTime;
					bEnable = !bEnable;
				}
				if (bEnable){
					BarrierMesh.renderer.enabled = true;
				}else{
					BarrierMesh.renderer.enabled = false;
				}
			}
		}
	}
}
