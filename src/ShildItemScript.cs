/*
 * Turns a shield pickup spawned at a screen position into a GUITexture target plus a 3D mesh, and
 * makes the player invincible when the crosshair reaches it. Start moves the spawn position into
 * the texture inset and places the mesh. Update tests for a hit at intervals and reports the mesh
 * position and visibility to ItemGenerator, whose HideItem, ShowItem and DestroyItem messages
 * blink and remove the item.
 */
using UnityEngine;

public class ShildItemScript : MonoBehaviour
{
	public GameObject mesh;
	private GUITexture tex;
	private Vector2 curPos;
	private float halfWidth;
	private float halfHeight;
	private GameObject meshObject;
	private float eTime = 0;

	private void Start ()
	{
		tex = GetComponent<GUITexture>();
		halfWidth = tex.pixelInset.width * 0.5f;
		halfHeight = tex.pixelInset.height * 0.5f;

		Rect rect = tex.pixelInset;

		rect.x = transform.position.x;
		rect.y = transform.position.y;

		tex.pixelInset = rect;

		// The transform is zeroed so that only the inset sets the screen position; curPos is then
		// the texture centre.
		transform.position = Vector3.zero;

		curPos = new Vector2(tex.pixelInset.x + halfWidth, tex.pixelInset.y + halfHeight);

		if (mesh != null)
		{
			meshObject = Instantiate(mesh, mesh.transform.position, mesh.transform.localRotation) as GameObject;
			meshObject.name = gameObject.name + " TimeStopMesh";
		}

		if (meshObject != null)
		{
			Vector3 meshMove = Vector3.zero;
			// Maps the 480 by 320 screen, around its centre, onto the XZ plane at 0.27 units per
			// pixel; for example, x 340 gives mesh x 27.
			meshMove.x = (curPos.x - 240) * 0.27f;
			meshMove.y = -60;
			meshMove.z = (curPos.y - 160) * 0.27f; //z 축이 변하도록.

			meshObject.transform.position = meshMove;
		}
	}

	private bool IsCrash()
	{
		Vector2 targetPos = new Vector2(CrossHairPositioner.pos.x, CrossHairPositioner.pos.y);
		
		// A hit is when the centre lies within the crosshair distance plus 5 pixels.
		return (Vector2.Distance(targetPos, curPos) < CrossHairPositioner.GetDist() + 5f);
	}

	private void Update()
	{
		eTime += Time.deltaTime;

		// The hit test runs only once more than 0.0166 seconds have built up, and then the timer
		// restarts.
		if (eTime > 0.0166f)
		{
			if (IsCrash())
			{
				ItemGenerator.arrowNoticeAngle = 0f;
				Player.SetInvincible();
				DestroyItem();
			}

			eTime = 0;
		}

		if (meshObject != null)
		{
			ItemGenerator.itemPos = meshObject.transform.position;

			if (meshObject.renderer.isVisible)
			{
				ItemGenerator.itemVisible = true;
			}
			else
			{
				ItemGenerator.itemVisible = false;
			}
		}
	}

	private void DestroyItem()
	{
		ItemGenerator.itemRepeat = true;
		
		if (meshObject != null)
			Destroy(meshObject);

		// Clears the slot and the item's age, so ItemGenerator starts counting toward the next
		// spawn.
		Destroy(ItemGenerator.createdItem);
		ItemGenerator.createdItem = null;
		ItemGenerator.elipseTime = 0;
	}
	
	private void HideItem()
	{
		if (meshObject != null)
		{
			Color meshColor = meshObject.renderer.material.color;
			meshColor.a = 0;
			meshObject.renderer.material.color = meshColor;
			// With itemRepeat false, ArrowButton stays hidden while the mesh is invisible.
			ItemGenerator.itemRepeat = false;
		}
	}
	
	private void ShowItem()
	{
		if (meshObject != null)
		{
			Color meshColor = meshObject.renderer.material.color;
			meshColor.a = 1f;
			meshObject.renderer.material.color = meshColor;
			ItemGenerator.itemRepeat = true;
		}
	}
}
