using UnityEngine;

public class BulletSpeed : MonoBehaviour {
	/// <summary>
	/// Seconds left in slow-time. It is static, so one stop affects every bullet, and it is reset
	/// when a BulletSpeed starts.
	/// </summary>
	private static float stopTime = 0f;
	
	// Use this for initialization
	void Start() {
		stopTime = 0f;
	}

	public static void TimeStop() {
		stopTime = 5f;
	}

	/// <summary>
	/// The multiplier rises linearly from 0 at 5 s left to 1 at 0 s; at 2.5 s left it is 0.5.
	/// </summary>
	public static float GetSpeed() {
		if(stopTime <= 0f) return 1f;
		return (1f - 0.2f * stopTime);
	}
	
	// Update is called once per frame
	void Update() {
		stopTime -= Time.deltaTime;	
	}
}
