/*
 * Counts a streak of scores on one side of a threshold. SetScore adds one while each score is at
 * or above resetScore (at or below when less is set) and drops the count to zero otherwise.
 * IsComplete reports when the streak reaches achievementCount.
 */
using UnityEngine;

public class StraightScore
{
	private float resetScore;
	private int count;
	private int achievementCount;
	private bool less;

	public StraightScore()
	{
		resetScore = 0f;
		count = 0;
	}

	public StraightScore(float resetscore, int achiveCount, bool bLess)
	{
		// This constructor leaves count at its default of zero.
		less = bLess;
		resetScore = resetscore;
		achievementCount = achiveCount;
	}

	public int AchievementCount
	{
		get { return achievementCount; }
		set { achievementCount = value; }
	}

	public float ResetScore
	{
		get { return resetScore; }
		set { resetScore = value; }
	}

	public int Count
	{
		get { return count; }
		set { count = value; }
	}

	private void Reset()
	{
		count = 0;
	}

	public void SetScore(float score)
	{
		// For example, with resetScore 100 and less false, scores 120 then 100 give a count of 2,
		// and a score of 90 resets it to 0.
		if (!less)
		{
			if (resetScore > score)
			{
				Reset();
			}
			else
			{
				count++;
			}
		}
		else
		{
			if (resetScore < score)
			{
				Reset();
			}
			else
			{
				count++;
			}
		}
	}

	public bool IsComplete()
	{
		return (count >= achievementCount);
	}
}
