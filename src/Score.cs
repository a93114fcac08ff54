/*
 * Accumulates a level's score and cash, each scaled by DifficultyFactor, and mirrors the score to
 * an optional Text label.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Score
{
    public Text ScoreUI;

    public float Cash{ get; private set; }
    private float CurrentScore = 0;

    public void AddScore(float score){
        CurrentScore += DifficultyFactor.CalculateScore(score);
        Cash += DifficultyFactor.CalculateCash(score);

        if(ScoreUI!=null)
            ScoreUI.text = CurrentScore.ToString();
    }

	public float GetScore(){
		return CurrentScore;
	}

	public void ResetScore()
    {
        CurrentScore = 0;
        Cash = 0;
        if (ScoreUI != null)
            ScoreUI.text = CurrentScore.ToString("0000");
    }

    public override string ToString()
    {
        return CurrentScore.ToString();
    }
}
