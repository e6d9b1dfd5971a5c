using UnityEngine;

/// <summary>
/// Attached to a scene object; both Unity callbacks are empty, so it has no effect at run time.
/// </summary>
public class AccumulateAchievements : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
