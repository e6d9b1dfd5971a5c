/*
 * Leaves a crash mark and an effect at this position, plus four smaller, fainter marks pushed out
 * along a given direction.
 */
using UnityEngine;
 
public class Boom : MonoBehaviour
{
	public GameObject trace;
	public GameObject crashEffect;

	public void CreateTrace (Vector3 dir)
	{
		Vector3 pos = this.transform.position;
		float r = 1f;

		Instantiate(trace, pos, Quaternion.identity);
		Instantiate(crashEffect, pos, Quaternion.identity);

		for(int i=0; i<4; i++)
		{
			// r runs 0.9, 0.81, 0.729, 0.6561, so each copy is smaller, has alpha r*0.5 and is
			// offset with scale 1-r, which puts later copies farther out.
			r *= 0.9f;
			GameObject tempTrace = Instantiate(trace, pos + RandPos(dir, 1-r), Quaternion.identity) as GameObject;
			tempTrace.transform.localScale = new Vector3(r,1,r);

			MeshRenderer mr = tempTrace.GetComponent<MeshRenderer>();
			Material tempMat = mr.material;
			tempMat.SetColor("_Color", new Color(1,1,1, r * 0.5f));
		}
	}

	public Vector3 RandPos(Vector3 dir, float scale)
	{
		// Offsets on X and Z only, by 10 to 15 times dir times scale; for example, dir.x 1 with
		// scale 0.1 gives 1 to 1.5.
		return new Vector3(Random.Range(dir.x * 10 * scale, dir.x * 15 * scale), 0, Random.Range(dir.z * 10 * scale, dir.z * 15*scale));
	}

	public void DestroyBoom ()
	{
		if(this.gameObject != null)
			Destroy (this.gameObject);
	}
}
