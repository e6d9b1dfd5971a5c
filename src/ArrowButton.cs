/*
 * Shows an arrow toward the current item only while an item exists, is off screen and is not in
 * the hidden half of its blink. Each frame it turns the arrow to the angle ItemGenerator computes.
 */
using UnityEngine;

public class ArrowButton : MonoBehaviour
{
	private GUIQuadObj thisObj;

	public void ResetAnimation()
	{
		thisObj.Rotation = new Vector3(0f, 0f, 0f);
	}

	private void Awake ()
	{
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}
	
	private void Update ()
	{
		if (ItemGenerator.createdItem != null)
		{
			if (!ItemGenerator.itemVisible)
			{
				if (ItemGenerator.itemRepeat)
				{
					thisObj.Visible = true;
				}
				else
				{
					thisObj.Visible = false;
				}
			}
			else
				thisObj.Visible = false;
		}
		else
			thisObj.Visible = false;

		thisObj.Rotation = new Vector3(0f, 0f, ItemGenerator.arrowNoticeAngle);
	}

	private void onGUIDown(Touch pTouch)
	{

	}

	private void onGUIUp(Touch pTouch)
	{

	}
}
