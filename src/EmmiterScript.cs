/*
 * Spawns bullet prefabs around the play area on timers and holds the static game state the bullets
 * read: play, pause and the crash direction. Base bullets come at an interval that shrinks over
 * unscaled time, while green, pink and black bullets wait for eTime, which BulletSpeed slows, to
 * pass a threshold. Bullets call Stop on a hit, after which IsPlay is false and each Emit method
 * does nothing until Start sets play again.
 */
using UnityEngine;

public class EmmiterScript : MonoBehaviour {
  public GameObject bullet;

  public GameObject greenBullet;
  public GameObject greenBullet2;
  
  public GameObject pinkBullet;

  public GameObject blackBullet;

  public static bool pause = false;
  public static bool ending = false;
  public static Vector3 crashDir;

  public static bool play = true;

  public static PlayState playState;
	
  private float eTime = 0.0f;
  private float eTime2 = 0.0f;
  
  private float normalEmmitIncre = 1.0f; 
  private float normalEmmitTime = 0.0f;
  private float defaultBulletTime = 0.0f;
  private float defaultBulletTime2 = 0.0f;
  private float greenBulletTime = 0.0f;
  private float redBulletTime = 0.0f;
  private float pinkBulletTime = 0.0f;
  private int pinkEmitCount = 0;
  private float blackBulletTime = 0.0f;
	
  public uint EmmitCount = 1;

  // Use this for initialization
  void Start () {
  	eTime = 0.0f;
  	eTime2 = 0.0f;
  	play = true;
  	pause = false;
  	ending = false;

    normalEmmitIncre = 1.0f;
  }
	
  // Update is called once per frame
  void Update () {
    // Nothing advances on a zero-length frame, after Stop, or while pause is set, so all timers
    // hold still while paused.
    if(Time.deltaTime == 0 || !play || pause) { return;}
    eTime += Time.deltaTime * BulletSpeed.GetSpeed();
    eTime2 += Time.deltaTime;

    normalEmmitTime += Time.deltaTime;
    defaultBulletTime += Time.deltaTime * BulletSpeed.GetSpeed();
    defaultBulletTime2 += Time.deltaTime * BulletSpeed.GetSpeed();
    greenBulletTime += Time.deltaTime * BulletSpeed.GetSpeed();
    redBulletTime += Time.deltaTime * BulletSpeed.GetSpeed();
    pinkBulletTime += Time.deltaTime * BulletSpeed.GetSpeed();
    blackBulletTime += Time.deltaTime * BulletSpeed.GetSpeed();
    
    // The base interval drops by 0.001 a little more than every 0.1 unscaled seconds, so going
    // from 1.0 to the 0.1 floor takes 900 steps, just over 90 seconds.
    if(eTime2 > 0.1f) {
      eTime2 = 0.0f;
      normalEmmitIncre -= 0.001f; 
      normalEmmitIncre = Mathf.Clamp(normalEmmitIncre, 0.1f, 1.0f);
    }
    // normalEmmitTime is unscaled, so base bullets keep coming at full rate even while BulletSpeed
    // slows the other timers.
    if(normalEmmitTime >= normalEmmitIncre) {
      normalEmmitTime = 0.0f;
      Emit();
    }
    
    if(eTime > 17.0f && redBulletTime > 15.0f) {
      EmitGreen();
      redBulletTime = 0.0f;
    }
    if(eTime > 12.0f && greenBulletTime > 12.0f) {
      EmitGreen2();
      greenBulletTime = 0.0f;
    }
    // Fires a burst of six: each pass before the sixth sets the timer back to 7.9, so the next
    // pink follows about 0.1 scaled seconds later; the sixth resets timer and count for the full 8
    // second wait.
    if(eTime > 15.0f && pinkBulletTime > 8.0f) {
      pinkEmitCount++;
      EmitPink();
      if(pinkEmitCount > 5) {
        pinkBulletTime = 0.0f;
        pinkEmitCount = 0;
      } else {
        if(pinkBulletTime > 8.0f) { pinkBulletTime = 8.0f; }
        pinkBulletTime -= 0.1f;
      }
    }
    if(eTime > 8.0f && blackBulletTime > 8.0f) {
      EmitBlack();
      blackBulletTime = 0.0f;
    }
  }

  Vector3 MakeRandPos() {
    // Random.Range with int arguments excludes the upper bound, so x starts in -120..597 and y in
    // -120..437 before one side is pinned.
    Vector3 pos = new Vector3(Random.Range(-120, 598), Random.Range(-120, 438), 0);
    int ray = Random.Range(0, 4);

    // Pins the point to one edge of the rectangle; for example ray 3 turns (200, 50) into (598,
    // 50).
    switch (ray) {
      case 0:
          pos.y = -120;
          break;
      case 1:
          pos.y = 438;
          break;
      case 2:
          pos.x = -120;
          break;
      case 3:
          pos.x = 598;
          break;
    }
    return pos;
  }

  void Emit() {
    if(play && !pause) {
      GameObject obj = Instantiate(bullet, MakeRandPos(), Quaternion.identity) as GameObject;
      obj.name = "Emit Texture Object" + EmmitCount.ToString();
      EmmitCount++;
    }
  }
  
  void Emit2() {
    if(play && !pause) {
      GameObject obj = Instantiate(bullet, MakeRandPos(), Quaternion.identity) as GameObject;
      obj.name = "Emit2 Texture Object" + EmmitCount.ToString();
      EmmitCount++;
    }
  }

  void EmitGreen() {
    if(play && !pause) {
      GameObject obj = Instantiate(greenBullet, MakeRandPos(), Quaternion.identity) as GameObject;
      obj.name = "EmitGreen Texture Object" + EmmitCount.ToString();
      EmmitCount++;
    }
  }
  
  void EmitGreen2() {
    if(play && !pause) {
      GameObject obj = Instantiate(greenBullet2, MakeRandPos(), Quaternion.identity) as GameObject;
      obj.name = "EmitGreen2 Texture Object" + EmmitCount.ToString();
      EmmitCount++;
    }
  }
  void EmitPink() {
    if(play && !pause) {
      GameObject obj = Instantiate(pinkBullet, new Vector3(0.0f, -150.0f, 0.0f), Quaternion.identity) as GameObject;
      obj.name = "EmitPink Texture Object" + EmmitCount.ToString();
      EmmitCount++;
    }
  }

  void EmitBlack() {
    if(play && !pause) {
      GameObject obj = Instantiate(blackBullet, MakeRandPos(), Quaternion.identity) as GameObject;
      obj.name = "EmitBlack Texture Object" + EmmitCount.ToString();
      EmmitCount++;
    }
  }

  public static void Stop(Vector3 dir) {
    play = false;
    pause = false;
    crashDir = dir;
    // Maps the screen-plane direction (x, y) to the ground plane as (x, 0, y), the same mapping
    // the bullets use for their meshes.
    crashDir.z = crashDir.y;
    crashDir.y = 0;
  }

  public static void Pause() {
    pause = !pause;
  }

  public static bool IsPlay() {
    return (play && !pause);
  }
}
