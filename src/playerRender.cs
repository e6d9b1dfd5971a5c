/*
 * Sends two cameras into one screen-sized render texture with a 16-bit depth buffer and, in
 * OnRenderImage, draws that texture over the whole destination as a quad using a material built
 * from inline shader source. HideAndDontSave keeps the generated shader and material out of the
 * hierarchy and from being saved.
 */
using UnityEngine;

public class playerRender : MonoBehaviour {
  public Camera skyCamera;
  public Camera worldCamera;
  Material mat;
  RenderTexture rt;
  
	// Use this for initialization
	void Awake () {
    rt = new RenderTexture(Screen.width, Screen.height, 16);
    rt.name = "MyRenderTex";
    skyCamera.targetTexture = rt;
    worldCamera.targetTexture = rt;
    
    if(!mat) {
      mat = new Material("Shader \"\" {   Properties {       _Color (\"Color\", Color) = (1,1,1,1)       _RTex (\"RenderTex\", RECT) = \"\" {}   }   SubShader {       Cull Off ZWrite Off ZTest Always       Pass {           SetTexture [_RTex] { constantColor [_Color] combine texture }       }   }}");
    }
    mat.shader.hideFlags = HideFlags.HideAndDontSave;
    mat.hideFlags = HideFlags.HideAndDontSave;
	}

  void OnDestroy() {
    Destroy(rt);
  }
  
  void OnRenderImage(RenderTexture source, RenderTexture dest) {
    RenderTexture.active = dest;
    GL.PushMatrix();	
    // LoadOrtho maps 0..1 to the full viewport, so the quad's corners and texture coordinates
    // cover the screen exactly once.
    GL.LoadOrtho();	
    mat.SetTexture ("_RTex", rt);
    mat.SetPass(0);
    GL.Begin (GL.QUADS);
    GL.TexCoord2 (0.0f, 0.0f); GL.Vertex3 (0.0f, 0.0f, 0.1f);
    GL.TexCoord2 (1.0f, 0.0f); GL.Vertex3 (1.0f, 0.0f, 0.1f);
    GL.TexCoord2 (1.0f, 1.0f); GL.Vertex3 (1.0f, 1.0f, 0.1f);
    GL.TexCoord2 (0.0f, 1.0f); GL.Vertex3 (0.0f, 1.0f, 0.1f);
    GL.End ();
    GL.PopMatrix();
  }
}
