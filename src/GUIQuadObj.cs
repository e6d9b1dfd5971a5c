using UnityEngine;

/// <summary>
/// A quad drawn over the screen, such as the off-screen arrow: Visible shows or hides it, and
/// Rotation turns it by Euler angles in degrees.
/// </summary>
public class GUIQuadObj : MonoBehaviour
{
	public bool Visible
	{
		set { renderer.enabled = value; }
	}

	public Vector3 Rotation
	{
		set { transform.localRotation = Quaternion.Euler(value); }
	}
}
