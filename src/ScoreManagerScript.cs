/*
 * Turns the moon's height into a score from 1 to 10, adds it to a running total and counts the
 * on-screen number up to it. setDifference must run first, because the thresholds stay 0 until
 * then. Three 10s in a row arm a doubler. Each later 10 is doubled, and the first score below 10
 * is doubled once and then clears it.
 */
using UnityEngine;
using System.Collections;

public class ScoreManagerScript : MonoBehaviour 
{
	public static ScoreManagerScript instance;
	public GameObject moonObject;
	public TextMesh scoreTextMesh;
	public TextMesh singleScore;
	public TextMesh highScore;
	private float totalDistance;
	private float topBoundryPositionY;
	private float pointToScore10;
	private float pointToScore1;
	private float unitOfScore;
	
	private int totalScore;

	private int continuous10Counter;

	private int scoreCounter;

	private bool doubleScore;
	public GameObject scoreMultiplierObject;

	public GameObject HighScoreObj;

	private bool RunOnce;
	
	void Start() 
	{
		RunOnce = true;
		instance = this;
		resetScoreaAndLabels();
	}

	void Update()
	{

	}

	public void setDifference(float topBoundryPosition,float bottomBoundryPosition)
	{
		totalDistance = topBoundryPosition - bottomBoundryPosition;
		// Example: top 5 and bottom -5 give a span of 10 and a 10-point line at 5 - 2.2 = 2.8.
		pointToScore10 = topBoundryPosition - (totalDistance * 22/100);
		// Continuing the example, a collider radius of 0.5 puts the 1-point line at -4.4. That
		// leaves 7.2 between the lines and a band width of 0.9.
		pointToScore1 = bottomBoundryPosition + moonObject.GetComponent<CircleCollider2D>().radius + 0.1f;
		float distanceForAll10Points =  pointToScore10 - pointToScore1;
		unitOfScore = distanceForAll10Points /8;
		topBoundryPositionY = pointToScore10;
	}

	private void setOtherLines()
	{
		float offsetPosition = topBoundryPositionY;
		for(int i=9;i>1;i--)
		{
			offsetPosition -= unitOfScore;
		}
	}

	private void hideInstructions()
	{
		GameManagerScript.instance.hideInstructions();
	}
	
	public void calculateScore(float receivedMoonPosition)
	{
		int score = 0;
		float checkpoint10 = 0;
		if(receivedMoonPosition >= pointToScore10)
		{
			score = 10;
			if(DataManagerScript.instance.istenMultiplierInstructionShown() == false)
			{
				DataManagerScript.instance.settenMultiplierInstructionShown(true);
				GameManagerScript.instance.third.SetActive(true);
				Invoke("hideInstructions",5f);
			}
			if(doubleScore)
			{
				score *= 2;
			}
			// The streak counter rises after the doubling check, so the third 10 in a row stays
			// single and the fourth is the first doubled.
			continuous10Counter ++;
			if(continuous10Counter >=3)
			{
				scoreMultiplierObject.GetComponent<Animator>().SetInteger("AnimationNumber",1);
				doubleScore = true;
			}
		}
		else
		{
			continuous10Counter =0;
			if(receivedMoonPosition <= pointToScore1)
			{
				score = 1;
			}
			else 
			{
				checkpoint10 = pointToScore10;
				// Each step lowers the checkpoint by one band, and the eighth step, at i = 2,
				// reaches pointToScore1. With the example lines, a position of 1.5 misses 1.9 and
				// meets 1.0, scoring 8.
				for(int i=9;i>1;i--)
				{
					checkpoint10 -= unitOfScore;
					if(receivedMoonPosition >= checkpoint10)
					{
						score = i;
						break;
					}
				}
			}
			if(doubleScore)
			{
				score *= 2;
				scoreMultiplierObject.GetComponent<Animator>().SetInteger("AnimationNumber",0);
				doubleScore = false;
			}
		}
		totalScore += score;
		updateTexts(score);
		GameManagerScript.instance.incrementpointsCounter(score);
	}

	/// <summary>
	/// Unlike calculateScore, this and addExtraThirtyPoints leave the streak, the doubler and the
	/// GameManagerScript points counter untouched.
	/// </summary>
	public void addScore(int score)
	{
		totalScore += score;
		updateTexts(score);
	}
	
	public void addExtraThirtyPoints()
	{
		totalScore += 30;
		updateTexts(30);
	}
	
	private void updateTexts(int pointCounter)
	{
		StartCoroutine(incrementScore());
		singleScore.gameObject.SetActive(true);
		singleScore.text = "+" + pointCounter;
		Invoke("hideText",1f);
	}

	private void hideText()
	{
		singleScore.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each pass shows one more point, waits 50 ms and starts a fresh copy of itself, so climbing
	/// 10 points takes about half a second.
	/// </summary>
	private IEnumerator incrementScore()
	{
		if(scoreCounter < totalScore )
		{

			scoreCounter ++;
			scoreTextMesh.text = string.Empty + scoreCounter;
			yield return new WaitForSeconds(50f/1000);
			StartCoroutine(incrementScore());
		}
		else
		{
			scoreCounter = totalScore;
			scoreTextMesh.text = string.Empty + totalScore;
		}
		// RunOnce is reset only in Start, and a stored best of 0 never qualifies. The marker
		// therefore appears at most once per component and never before a best exists.
		if(totalScore > DataManagerScript.instance.getHighScore() && RunOnce && DataManagerScript.instance.getHighScore() > 0)
		{
			RunOnce = false;
			HighScoreObj.SetActive(true);		
		}
	}

	public void resetScoreaAndLabels()
	{
		scoreCounter = 0;
		totalScore = 0;
		scoreTextMesh.text = "0";
		singleScore.text = string.Empty;
		highScore.text = "Best : " + DataManagerScript.instance.getHighScore();
		continuous10Counter = 0;
		doubleScore = false;
		scoreMultiplierObject.GetComponent<Animator>().SetInteger("AnimationNumber",0);
	}

	public void disableScoreMultiplier()
	{
		// Resets only the indicator animation; doubleScore and the streak stay as they are until
		// resetScoreaAndLabels runs.
		scoreMultiplierObject.GetComponent<Animator>().SetInteger("AnimationNumber",0);
	}
}
