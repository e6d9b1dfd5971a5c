/*
 * Gives each object a flat unit quad mesh in the XZ plane, facing +Y, with white vertex colors and
 * UVs spanning 0 to 1, so one texture shows once per object. The static arrays are built a single
 * time by InitArrays, guarded by init, and Awake then loads them into the object's own mesh;
 * SetEnabled only toggles drawing.
 */
using UnityEngine;

// 이 클래스는 한놈에 대한 동일한 한 장의 이미지만을 보여준다.
public class BulletRenderer : MonoBehaviour {
	private Mesh mesh;
	public MeshRenderer meshRenderer;
	public MeshFilter meshFilter;

	protected static Vector3[] vertices;
	protected static int[] triIndices;
	protected static Vector2[] UVs;
	protected static Color[] colors;
	protected static Vector3[] normalVec;
	
	public BulletRenderer() {
		InitArrays();
	}
	
	// Use this for initialization
	void Awake() {
		mesh = meshFilter.mesh;
		// Vertices are assigned before triangles, since Unity rejects triangle indices that point
		// past the current vertex count.
		mesh.vertices = vertices;
		mesh.uv = UVs;
		mesh.colors = colors;
		mesh.triangles = triIndices;
		mesh.normals = normalVec;
	}
	
	public void SetEnabled(bool value) {
        meshRenderer.enabled = value;
	}
	
	private static bool init = false;
	
	protected void InitArrays() {
		if(init) return;
		vertices = new Vector3[4];
		UVs = new Vector2[4];
		colors = new Color[4];
		triIndices = new int[6];
		normalVec = new Vector3[4];
		for(int i=0; i<4; ++i) {
			colors[i] = new Color(1f, 1f, 1f, 1f);
			normalVec[i] = new Vector3(0f, 1f, 0f);
		}
		for(int i=0; i<6; ++i) {
			triIndices[i] = 0;
		}
		triIndices[0] = 0;
		triIndices[1] = 1;
		triIndices[2] = 2;
		triIndices[3] = 1;
		triIndices[4] = 3;
		triIndices[5] = 2;
		vertices[0] = new Vector3(-0.5f, 0f, 0.5f);
		vertices[1] = new Vector3(0.5f, 0f, 0.5f);
		vertices[2] = new Vector3( -0.5f, 0f, -0.5f);
		vertices[3] = new Vector3(0.5f, 0f, -0.5f);
		UVs[0] = new Vector2(0f, 0f);
		UVs[1] = new Vector2(1f, 0f);
		UVs[2] = new Vector2(0f, 1f);
		UVs[3] = new Vector2(1f, 1f);
		init = true;
	}
	
	void Update() {
		
	}
}
