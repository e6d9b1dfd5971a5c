/*
 * Fades the tint alpha of the child renderer's material from 0.6 to 0 over maxTime seconds, then
 * destroys the GameObject; with maxTime 2, alpha is 0.3 after 1 s.
 */
using UnityEngine;

public class Trace : MonoBehaviour 
{
    public float maxTime;
    private float       eTime; 
    private Material    mat;

    void Start() 
    {
        MeshRenderer mr = GetComponentInChildren<MeshRenderer>();
        mat = mr.material;
    }

    void Update() 
    {
        eTime += Time.deltaTime;
        mat.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.6f - eTime / maxTime * 0.6f));
        if (eTime > maxTime)
        {
            Destroy(transform.gameObject);
        }
    }
}
