using UnityEngine;

/// <summary>
/// Holds the levels and runs the one in play: its time, its score and the ways it ends. It sits
/// beside MyGUIScript, which draws every screen from State.
/// </summary>
public class LevelLogic : MonoBehaviour
{
	// One entry per level, all in the same order; level 1 is entry 0.
	public CannonLevel[] levels;
	public int[] kargoSayilari;
	public Transform[] startPozisyonlari;
	public Transform[] finishPozisyonlari;
	public GameObject[] contPrefablari;
	public GameObject[] finishPrefablari;
	
	MyGUIScript guiScript;
	GameStats stats = new GameStats();
	
	GameState state = GameState.MainMenu;
	ResultState rState;
	bool levelSuccess;
	
	int seviye;
	// Seconds spent InProgress in this level.
	float gecenSure;
	
	public GameState State
	{
		get { return state; }
		set { state = value; }
	}
	
	public ResultState RState
	{
		get { return rState; }
	}
	
	public bool LevelSuccess
	{
		get { return levelSuccess; }
	}
	
	public int LevelCount
	{
		get { return levels.Length; }
	}
	
	public int KargoSayisi
	{
		get { return kargoSayilari[seviye - 1]; }
	}
	
	public Transform StartPozisyon
	{
		get { return startPozisyonlari[seviye - 1]; }
	}
	
	public Transform FinishPozisyon
	{
		get { return finishPozisyonlari[seviye - 1]; }
	}
	
	public GameObject ContPrefab
	{
		get { return contPrefablari[seviye - 1]; }
	}
	
	public GameObject FinishPrefab
	{
		get { return finishPrefablari[seviye - 1]; }
	}
	
	void Start()
	{
		guiScript = GetComponent<MyGUIScript>();
	}
	
	void Update()
	{
		if (state != GameState.InProgress)
		{
			return;
		}
		
		gecenSure += Time.deltaTime;
		
		if (GetRemainingTime() == 0)
		{
			LevelOver(ResultState.SureBitti);
		}
		// The truck, its trailer and the crates appear a second after the level starts;
		// KargoCheck needs the trailer.
		else if (guiScript.TruckCar != null)
		{
			if (!guiScript.CarMode)
			{
				if (guiScript.KargoCheck() == KargoSayisi)
				{
					state = GameState.KargoReady;
				}
			}
			else if (guiScript.TruckCar.rigidbody.velocity.magnitude < 0.1f
				&& Vector3.Distance(guiScript.TruckCar.transform.position, FinishPozisyon.position) <= 5.0f
				&& guiScript.KargoCheck() == KargoSayisi)
			{
				LevelOver(ResultState.LevelBasarili);
			}
		}
	}
	
	/// <summary>
	/// n counts from 1.
	/// </summary>
	public void StartLevel(int n)
	{
		seviye = n;
		gecenSure = 0;
		stats.StartGame();
		levels[seviye - 1].LevelStarted();
		guiScript.ResetAll();
		guiScript.FirstStep();
		state = GameState.InProgress;
	}
	
	public void RestartLevel()
	{
		StartLevel(seviye);
	}
	
	public void NextLevel()
	{
		StartLevel(seviye + 1);
	}
	
	/// <summary>
	/// One level past the last completed one is open.
	/// </summary>
	public bool NextLevelAvailable()
	{
		return seviye < LevelCount && seviye <= stats.GetLastLevelCompleted();
	}
	
	public int GetRemainingTime()
	{
		return Mathf.Max(levels[seviye - 1].roundTime - (int) gecenSure, 0);
	}
	
	public GameStats GetStatistics()
	{
		return stats;
	}
	
	public void ScoreYaz(int puan, bool artir)
	{
		stats.AddScore(artir ? puan : -puan);
	}
	
	/// <summary>
	/// A crate's cratecheck calls this every frame while the crate is off the trailer.
	/// </summary>
	public void KargoDustu()
	{
		if (state == GameState.InProgress)
		{
			LevelOver(ResultState.KargoDustu);
		}
	}
	
	void LevelOver(ResultState sonuc)
	{
		rState = sonuc;
		levelSuccess = sonuc == ResultState.LevelBasarili;
		levels[seviye - 1].LevelOver();
		stats.LevelOver(seviye, levels[seviye - 1].scoringRequirements, levelSuccess);
		state = GameState.GameOver;
	}
}
