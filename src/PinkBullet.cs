/*
 * Flies a 3D bullet from its spawn point toward where the crosshair maps on the ground plane,
 * along a curve that bows sideways and returns to the straight line. Start fixes the direction and
 * the flight time fTime; Move places the mesh from eTime, which BulletSpeed slows, as a fraction
 * of fTime. Each Update slice of 1/60 s first drops bullets above y = 80, then checks for a hit.
 */
using UnityEngine;

public class PinkBullet : MonoBehaviour {
    public GameObject mesh;
    public GameObject emmiter;
    public GameObject crosshair;
    public GameObject Timer;
    
    public float speed;

    public static float startAngle_s = 0.0f;
    public float startAngle;
    
    public Trace ripTrace;

    CrossHairPositioner plane;
    Vector3 dir;
    Vector3 playerPos;
    EmmiterScript emiiterScript;
    float eTime = 0.0f;
    float dTime = 0.0f;
    float fTime = 0.0f;
    bool rip = false;
    AudioSource sound;

    // Use this for initialization
    void Start () {
        sound = GetComponent<AudioSource>();
        
        playerPos = new Vector3((CrossHairPositioner.pos.x - 240) * 0.27f, -60, (CrossHairPositioner.pos.y - 160) * 0.27f);
        dir = playerPos - transform.position;
        // fTime is the unslowed flight time; from (0, -150, 0) to (0, -60, 0) at speed 30 it is 3
        // s.
        fTime = dir.magnitude/speed;
        dir.Normalize();
        
        if (mesh != null) {
            mesh = Instantiate(mesh, transform.position, mesh.transform.localRotation) as GameObject;
            mesh.name = "PinkBullet";
            Invoke("SetTrail", 0.35f);
        }

        // The sound is scheduled by game time, so a BulletSpeed slowdown can make it play before
        // the mesh arrives.
        Invoke("PlaySound", fTime);
        
        startAngle = startAngle_s;
        // The shared counter turns each new bullet's curve 45 degrees further around its path, so
        // successive pink bullets bend in different directions.
        startAngle_s += 45.0f;
    }
    
    void PlaySound() {
        sound.Play();
    }

    void SetTrail() {
        TrailRenderer tr = mesh.GetComponent<TrailRenderer>();
        tr.enabled = true;
    }

    bool IsCrash() {
        float correctMagnitude = 0.0f;
        if(Player.IsInvincible()) { correctMagnitude = 7.0f; }
        Vector3 bulletCenter = new Vector3((CrossHairPositioner.pos.x - 240) * 0.27f, -60, (CrossHairPositioner.pos.y - 160) * 0.27f);

        // A hit needs the mesh below y = -59, near the player's -60 plane, and within 3 units, or
        // 10 while invincible.
        return (mesh.transform.position.y < -59.0f) &&
            (Vector3.Distance(mesh.transform.position, bulletCenter) < (3.0f + correctMagnitude));
    }

    bool IsOut() {
        return mesh.transform.position.y > 80.0f;
    }
    
    // Update is called once per frame
    void Update() {
        eTime += Time.deltaTime * BulletSpeed.GetSpeed(); 
        dTime += Time.deltaTime;
        if (dTime > 0.0166f) {
            if (IsOut()) {
                Destroy(this.gameObject);
            } else if (IsCrash()) {
                if (!Player.IsInvincible()) {
                    EmmiterScript.Stop(dir);
                    TimerScript ts = Timer.GetComponent<TimerScript>();
                    ts.Stop();
                }
                Destroy(this.gameObject);
            } else {
                if (EmmiterScript.IsPlay()) { Move(); }
            }

            dTime = 0.0f;
        }
    }

    void Move() {

        Vector3 lastPos = mesh.transform.position;
        float progress = eTime/fTime;
        
        mesh.transform.position = transform.position + dir * speed * eTime;
        // The sideways offset is 60·cos·sin of progress·π/2, which is 0 at both ends and peaks at
        // 30 when progress=0.5, while the offset's plane spins 90° across the flight.
        mesh.transform.position += Quaternion.AngleAxis(progress*90.0f + startAngle, dir) * new Vector3(0.0f, 0.0f, Mathf.Cos(progress*1.570796f) * 60.0f * Mathf.Sin(progress*1.570796f)); 
        // The mesh's up axis is turned along the step just taken.
        mesh.transform.localRotation = Quaternion.FromToRotation(Vector3.up, (mesh.transform.position - lastPos).normalized);
        
        // Only once per bullet: the first time the mesh rises above y = -60, a ripTrace is left
        // just under that plane.
        if(!rip) {
            if(mesh.transform.position.y > -60) {
                rip = true;
                Vector3 v = mesh.transform.position;
                v.y = -61;
                Instantiate(ripTrace, v, Quaternion.identity);
            }
        }
    }

    void OnDisable() {
        if (mesh != null) {
            Destroy(mesh);
            mesh = null;
        }
    }
}
