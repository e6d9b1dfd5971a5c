/*
 * Spawns one pickup at a time while play runs unpaused. After 20 seconds with no item, it makes a
 * TimeStop item (rolls 31 to 99, so 69 of 100) or a shield. Once an item is 6 seconds old, it
 * blinks through HideItem and ShowItem messages toggled every 0.1 seconds, and at 8 seconds it is
 * told to destroy itself. The item scripts write itemPos, itemVisible and itemRepeat into these
 * statics. From them, the arrow angle toward the item is derived each frame.
 */
using UnityEngine;

public class ItemGenerator : MonoBehaviour
{
	public static bool itemVisible = true;
	public static bool itemRepeat = true;
	private uint itemCount = 1;

	public GameObject shildPref;
	public GameObject TimeStopPref;

	public static GameObject createdItem;
	public static float elipseTime;
	private readonly float createTime = 20f;
	private float respawnTime = 0f;
	private readonly float repeatTime = 6f;
	private readonly float destroyTime = 8f;

	public static bool arrowNoticeRender;
	public static float arrowNoticeAngle;
	public static Vector3 itemPos;

	private bool bEnable;
	private float time;

	/// <summary>
	/// Static fields outlive scene loads, so Awake clears them each time the scene starts.
	/// </summary>
	private void Awake ()
	{
		createdItem = null;
		elipseTime = 0f;
		arrowNoticeRender = false;
		arrowNoticeAngle = 0f;
		itemPos = Vector3.zero;
	}

	private void CreateItem ()
	{
		if (Random.Range(0, 100) > 30) 
		{
			GameObject go = Instantiate(TimeStopPref, MakeRandPos(), Quaternion.identity) as GameObject;
			go.name = "TimeStop " + itemCount;
			createdItem = go;
			++itemCount;
		}
		else
		{
			GameObject go = Instantiate(shildPref, MakeRandPos(), Quaternion.identity)  as GameObject;
			go.name = "Shild " + itemCount;
			createdItem = go;
			++itemCount;
		}
	
		Debug.Log("ItemGenerator Start");
	}

	private void Update ()
	{
		if (!EmmiterScript.pause && EmmiterScript.play)
		{
			if (createdItem != null)
			{
				elipseTime += Time.deltaTime;
			}
			else
			{
				respawnTime += Time.deltaTime;
			}

			if (elipseTime >= repeatTime && createdItem != null)
			{
				if (elipseTime - time > 0.1f)
				{
					time = elipseTime;
					bEnable = !bEnable;
				}

				if (!bEnable)
				{
					createdItem.BroadcastMessage("HideItem");
				}
				else
				{
					createdItem.BroadcastMessage("ShowItem");
				}
			}

			if (elipseTime >= destroyTime)
			{
				elipseTime = 0f;

				if (createdItem != null)
				{
					createdItem.BroadcastMessage("DestroyItem");
					// Returns before the respawn check, so nothing new is made in the frame the
					// old item is told to go.
					return;
				}
			}

			if (respawnTime >= createTime)
			{
				respawnTime = 0f;
				if (createdItem == null)
				{
					CreateItem();
				}
			}

			if (createdItem != null)
			{
				Vector3 tempItemPos = itemPos;
				Vector3 tempPlayerPos = Player.curPos;
				tempItemPos.y = 0f;
				tempPlayerPos.y = 0f;

				// Angle between world -X and the player-to-item direction on the XZ plane.
				float radians = Mathf.Acos(Vector3.Dot(new Vector3(-1f, 0f, 0f), (tempItemPos - tempPlayerPos).normalized));
				float angle = Mathf.Rad2Deg * radians;

				// Acos gives only 0 to 180 degrees, so the item's side in Z picks the sign. For
				// example, an item due -X of the player gives angle 0 and an arrow angle of 180.
				if (tempItemPos.z > tempPlayerPos.z)
					arrowNoticeAngle = 180f - (angle);
				else
					arrowNoticeAngle = 180f + (angle);
			}
			else
			{
				time = 0;
			}
		}
	}

	private Vector3 MakeRandPos()
	{
		// Pixel position from 5 to 469 by 5 to 309; the item scripts move it into their texture
		// inset.
		return new Vector3(Random.Range(5, 470), Random.Range(5, 310), 0);
	}
}
