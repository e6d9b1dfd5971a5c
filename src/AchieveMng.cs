/*
 * Keeps up to five best scores, each with a time stamp, in PlayerPrefs under the keys record1 to
 * record5 and registerds1 to registerds5. Start loads the nonzero entries into a list that
 * ScoreComp sorts highest first. Save stamps a score with the current time and writes the first
 * five entries back. ResetScore clears both the list and the stored keys.
 */
using UnityEngine;
using System.Collections;
using System;

public class AchieveMng : MonoBehaviour
{
	private SortedList records;
	private ScoreComp scoreComp = new ScoreComp();
	// Use this for initialization

	void Start ()
	{
		records = new SortedList (scoreComp, 5);
		for(int i=0; i<5; i++)
		{
			float fTemp = PlayerPrefs.GetFloat("record"+(i+1));
			if (fTemp.ToString() != "0")
			{
				records.Remove(fTemp);
				records.Add(fTemp, PlayerPrefs.GetString("registerds"+(i+1)));
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void SetScore (float score)
	{
		Save (score);
	}

	public void Save (float curRecord)
	{
		string registered = DateTime.Now.ToString ("MM/dd HH:mm:ss");

		records.Remove (curRecord);
		records.Add (curRecord, registered);

		int num = records.Count;

		// Only the top five are written; any lower entries stay in memory but are not saved.
		if (records.Count > 5)
			num = 5;

		int saveCount = 1;
		for (int i=0; i<num; i++)
		{
			float key = (float)records.GetKey(i);

			PlayerPrefs.SetFloat("record"+saveCount, key);
			PlayerPrefs.SetString("registerds"+saveCount, records.GetByIndex(i).ToString());
			saveCount ++;
		}
	}

	public void ResetScore ()
	{
		records.Clear ();

		for (int i=0; i<5; i++)
		{
			PlayerPrefs.SetFloat("record"+(i+1), 0);
			PlayerPrefs.SetString("registerds"+(i+1), string.Empty);
		}
	}
}

public class ScoreComp : IComparer
{
	public int Compare (object x, object y)
	{
		// Larger scores sort first. Equal values return 1, so they are never reported as equal.
		if ((float)x > (float)y) 
			return -1;
		else 
			return 1;
	}
}
