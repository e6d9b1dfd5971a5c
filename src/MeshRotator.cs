using UnityEngine;

public class MeshRotator : MonoBehaviour {
    MeshRenderer meshRenderer;

    /// <summary>
    /// target is static, so calling LookAtTarget on any instance retargets every MeshRotator.
    /// </summary>
    static Vector3 target;

	// Use this for initialization
	void Start () {
        meshRenderer = this.GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        transform.localRotation = Quaternion.LookRotation((transform.position - target).normalized);
        // The 90° yaw offsets the model's forward axis from the look direction.
        transform.Rotate(Vector3.up * 90.0f);
	}

    public void SetEnable(bool enable) {
        meshRenderer.enabled = enable;
    }

    public void LookAtTarget(Vector3 tgtPos) {
        target = tgtPos;
    }
}
