/*
 * Declares a LocalUserId key name and record, save and reset methods whose bodies are empty.
 */
using UnityEngine;

public class RecordSaver : MonoBehaviour
{
	private const string LocalUserId = "LocalUserId";

	// Use this for initialization
	void Start ()
	{
	}

	private void GetRecord ()
	{
	}

	public void Save ()
	{
	}

	public void ResetScore ()
	{
	}
}
