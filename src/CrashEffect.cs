/*
 * Grows a flash on X and Z and fades its alpha from 1 toward 0 over lifeTime seconds, then
 * destroys it.
 */
using UnityEngine;

public class CrashEffect : MonoBehaviour
{
	public float lifeTime = 0.03f;
	private float eTime = 0;

	private Material material;

	// Use this for initialization
	void Start ()
	{
		MeshRenderer mr = GetComponentInChildren<MeshRenderer>();
		material = mr.material;
		material.SetColor("_Color", new Color(1,1,1,1));
	}
	
	// Update is called once per frame
	void Update ()
	{
		eTime += Time.deltaTime;

		// r is the elapsed fraction of lifeTime; both the scale step and the fade grow with it.
		float r = eTime / lifeTime;
		Vector3 scale = this.transform.localScale;
		scale.x += (r*1.5f);
		scale.z += (r*1.5f);

		this.transform.localScale = scale;
		material.SetColor("_Color", new Color(1,1,1,1-r));

		if (eTime > lifeTime)
			Destroy(this.gameObject);
	}
}
