/*
 * A screen-space bullet that is aimed once at the crosshair when it spawns and then flies
 * straight. It moves in GUI pixel coordinates on a timed tick, tests its distance to the
 * crosshair, and is destroyed when it hits or leaves the area. An optional 3D mesh copy follows it
 * on a ground plane, and its trail and sound start after a delay.
 */
using UnityEngine;

public class BlackBullet : MonoBehaviour {
	public float speed=1;
	public GameObject mesh;
	public GameObject emmiter;
	public GameObject crosshair;
	public GameObject Timer;
	
	private GUITexture tex;
	private Vector3 dir;
	private Vector2 curPos;
	private float halfWidth;
	private float halfHeight;
	private AudioSource sound;
	private float eTime=0;
	
	// Use this for initialization
	void Start () {
		
		sound=GetComponent<AudioSource>();
		
		tex = GetComponent<GUITexture>();
		halfWidth = tex.pixelInset.width * 0.5f;
		halfHeight = tex.pixelInset.height * 0.5f;
		
		Vector3 targetPos=new Vector3(CrossHairPositioner.pos.x,CrossHairPositioner.pos.y,0);
		// The direction is fixed here, so the bullet does not home in on the crosshair later.
		dir = targetPos - transform.position;
		dir.Normalize();
		
		Rect r=tex.pixelInset;
		// The spawn transform position is read as pixels and moved into pixelInset, and the
		// transform is then zeroed, so pixelInset alone holds the position.
		r.x=transform.position.x;
		r.y=transform.position.y;
		tex.pixelInset=r;
		
		transform.position =Vector3.zero;
		curPos = new Vector2(tex.pixelInset.x + halfWidth, tex.pixelInset.y + halfHeight);
		
		if( mesh != null )
		{
			// The prefab reference is overwritten with its instance, so OnDisable destroys only
			// this copy.
			mesh = Instantiate( mesh, mesh.transform.position, mesh.transform.localRotation ) as GameObject;
			mesh.name = gameObject.name + " Black Bullet Mesh";

			Vector3 normal = dir;
			// Screen y becomes world z, matching the mapping in Move.
			normal.z = normal.y;
			normal.y = 0.0f;
			mesh.transform.localRotation = Quaternion.FromToRotation( Vector3.forward, normal ) * mesh.transform.localRotation;

			Invoke("SetTrail",0.75f);
		}
	}
	private void SetTrail()
	{
		TrailRenderer t=mesh.GetComponent<TrailRenderer>();
		t.enabled=true;
		sound.Play();
	}
	private bool IsCrash()
	{
		
		Vector2 otherPos=new Vector2(CrossHairPositioner.pos.x,CrossHairPositioner.pos.y);
		float correctMagnitude=0;
		if(Player.IsInvincible()){
			// While the player is invincible, the hit radius grows by 12 pixels, but a hit only
			// removes the bullet.
			correctMagnitude=12;
		}	
		return (Vector2.Distance(otherPos, curPos) < CrossHairPositioner.GetDist()+correctMagnitude);
	}
	
	bool IsOut()
	{
		return (tex.pixelInset.x < -420.0f || 1000.0f < tex.pixelInset.x + halfWidth ||tex.pixelInset.y < -420.0f || 1040.0f < tex.pixelInset.y + halfHeight);
	}
	
	
	// Update is called once per frame
	void Update () {
		eTime+=Time.deltaTime;
		// A step runs only after more than 0.0166 s has built up, and Move scales by that built-up
		// time.
		if(eTime>0.0166f){
			if(IsOut()){
				Destroy(gameObject);
			}
			else if(IsCrash()){
				if (!Player.IsInvincible()) {
					EmmiterScript.Stop (dir);
					TimerScript t = Timer.GetComponent<TimerScript> ();
					t.Stop ();
				}
				Destroy(gameObject);
			}else if(EmmiterScript.IsPlay()){
				Move();
			}
			eTime=0;
		}
	}
	
	private void Move()
	{
		Rect r= tex.pixelInset;
		r.x += dir.x * speed * eTime*BulletSpeed.GetSpeed();
		r.y += dir.y * speed * eTime*BulletSpeed.GetSpeed();
		tex.pixelInset = r;
		curPos = new Vector2(tex.pixelInset.x + halfWidth, tex.pixelInset.y + halfHeight);
		
		if( mesh != null )
		{
			Vector3 pos = mesh.transform.position;
			// Each pixel equals 0.27 world units, so curPos (240,160) puts the mesh at x=0, z=0.
			pos.x = (curPos.x - 240.0f)*0.27f;
			pos.y = -60.0f;
			pos.z = (curPos.y - 160.0f)*0.27f;
			
			mesh.transform.position = pos;
		}
	}
	
	void OnDisable()
	{
		if( mesh != null )
		{
			Destroy( mesh );
			mesh = null;
		}
	}
}
