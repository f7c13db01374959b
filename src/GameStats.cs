using UnityEngine;

/// <summary>
/// The running score and the result of the level in play. The player's progress is kept in
/// PlayerPrefs: games played, the last level completed, and each level's best score and medal.
/// </summary>
public class GameStats
{
	int score;
	int resultScore;
	bool highscore;
	int medal;
	
	public int GetScore()
	{
		return score;
	}
	
	public int GetResultScore()
	{
		return resultScore;
	}
	
	public bool IsHighscore()
	{
		return highscore;
	}
	
	public int GetMedal()
	{
		return medal;
	}
	
	public int GetGamesPlayed()
	{
		return PlayerPrefs.GetInt("GamesPlayed");
	}
	
	public int GetLastLevelCompleted()
	{
		return PlayerPrefs.GetInt("LastLevelCompleted");
	}
	
	public int GetLevelHighscore(int level)
	{
		return PlayerPrefs.GetInt("LevelHighscore" + level);
	}
	
	public int GetLevelMedal(int level)
	{
		return PlayerPrefs.GetInt("LevelMedal" + level);
	}
	
	public void StartGame()
	{
		score = 0;
		PlayerPrefs.SetInt("GamesPlayed", GetGamesPlayed() + 1);
	}
	
	public void AddScore(int points)
	{
		score += points;
	}
	
	/// <summary>
	/// A failed level keeps its score but earns no medal and sets no record.
	/// </summary>
	public void LevelOver(int level, int[] scoringRequirements, bool success)
	{
		resultScore = score;
		highscore = false;
		medal = 0;
		
		if (success)
		{
			foreach (int requirement in scoringRequirements)
			{
				if (score >= requirement)
				{
					medal++;
				}
			}
			
			highscore = score > GetLevelHighscore(level);
			if (highscore)
			{
				PlayerPrefs.SetInt("LevelHighscore" + level, score);
			}
			if (medal > GetLevelMedal(level))
			{
				PlayerPrefs.SetInt("LevelMedal" + level, medal);
			}
			if (level > GetLastLevelCompleted())
			{
				PlayerPrefs.SetInt("LastLevelCompleted", level);
			}
		}
	}
	
	/// <summary>
	/// Records exist only up to the last level completed, since no later level can be played.
	/// </summary>
	public void ResetGameProgress()
	{
		for (int i = 1; i <= GetLastLevelCompleted(); i++)
		{
			PlayerPrefs.DeleteKey("LevelHighscore" + i);
			PlayerPrefs.DeleteKey("LevelMedal" + i);
		}
		PlayerPrefs.DeleteKey("LastLevelCompleted");
		PlayerPrefs.DeleteKey("GamesPlayed");
	}
}
