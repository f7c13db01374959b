/*
 * Runs the container-loading level cycle. Start freezes time and shows the level menu with the
 * saved level. StartLevel or Help2CloseClicked calls ResetPosition, which spawns the level's start
 * and finish prefabs, sets the container count and unfreezes time. Each LoadContainer call counts
 * down, and at zero the LevelFinish coroutine plays a sound, destroys the tagged clones, shows
 * ads, freezes time and either advances and saves the level or shows the game-completed window.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {
	public AudioClip soundBonus; 
    public UnityEngine.GameObject TextWidgetWindow;
	public UILabel levelNameText;
    public UILabel containerSayisiText;
    public UILabel loadedcontainerSayisiText;
	public CarsSelect carselectScript;
	public ButtonControls buttoncontrolScript;
    public UnityEngine.GameObject levelfinishwindow;
    public UnityEngine.GameObject gamecompletedwindow;
    public UnityEngine.GameObject help2window;
    public UnityEngine.GameObject levelwindow;
	public UnityEngine.GameObject direksiyon;
	public UnityEngine.GameObject karanlikwindow;
	public Transform curForkliftpos;
    
    /// <summary>
    /// Found once by tag in Awake; ResetPosition moves the forklift through this cached reference.
    /// </summary>
    private GameObject TruckObj;
    private GameObject ForkliftObj;
  
    /// <summary>
    /// One-based level number, read from the "level" key in Start and set by Levels before
    /// StartLevel.
    /// </summary>
    private int level;
	
    public int TotalLevel = 8;

    /// <summary>
    /// Containers still to load. It is set from containerQuaintity in ResetPosition and counted
    /// down by LoadContainer.
    /// </summary>
    private int containers;
    private int loadedcontainers;

	
	public Transform pStartContainerspos;
	public UnityEngine.GameObject[] pStartContainers;
	public int[] containerQuaintity;
	public UnityEngine.GameObject[] pFinish;
	public Transform pFinishspos;
	
	private GameObject pcloneStartContainers;
	private GameObject pcloneFinish;
	

	//MAKE THE VISIBILITY OF THESE VARIABLE PUBLIC TO ALLOW OTHER SCRIPTS TO ACCESS IT.
	public int LoadedContainers{
		get {return loadedcontainers;}
		set {loadedcontainers = value;}
	}
	
	public int Containers{
		get {return containers;}
		set {containers = value;}
	}
	
	public int GetSetLevel {
		get {return level;}
		set {level = value;}
	}
    void Awake()
    {
       TruckObj = UnityEngine.GameObject.FindWithTag("Tir");//Find the truck asset
       ForkliftObj = UnityEngine.GameObject.FindWithTag("forklift");//Find the forklift asset

    }
	// Use this for initialization
	void Start () {
		// Time stays frozen until a level is started through ResetPosition or the level menu is
		// closed.
		Time.timeScale = 0;
		NGUITools.SetActive (direksiyon, false);
		NGUITools.SetActive (karanlikwindow, true);
		NGUITools.SetActive (levelwindow, true);
        NGUITools.SetActive(TextWidgetWindow, false); 
		level = PlayerPrefs.GetInt("level");
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so a first run starts at
        // level 1.
        if (level == 0)
        {
            level = 1;
        }
         
	}
	
	void LateUpdate(){
		// Holding F9 clears every saved key, including the reached level that LockLevel reads.
		if(Input.GetKey(KeyCode.F9)){PlayerPrefs.DeleteAll();Debug.Log("Silindi.");}	
	}
    public void ResetPosition() 
    {

        // The prefab arrays are indexed by level - 1, so level 3 uses element 2; each array needs
        // at least TotalLevel entries.
        pcloneStartContainers = Instantiate(pStartContainers[level - 1], pStartContainerspos.position, pStartContainerspos.rotation) as GameObject;
        pcloneStartContainers.tag = "clone1"; // in order to delete this when a new level begins set a tag
        pcloneFinish = Instantiate( pFinish[level-1], pFinishspos.position, pFinishspos.rotation) as GameObject;
        pcloneFinish.tag = "clone2";
          


        // Takes the remaining-container count from the same level - 1 slot, and loaded starts at
        // zero.
        containers = containerQuaintity[level - 1];
        loadedcontainers = 0;
        
         //reset the speeds of vehicles
        UnityEngine.GameObject.FindWithTag("Truck").rigidbody.velocity = Vector3.zero;
        UnityEngine.GameObject.FindWithTag("Trailer").rigidbody.velocity = Vector3.zero;
        UnityEngine.GameObject.FindWithTag("forklift").rigidbody.velocity = Vector3.zero;
        
        ForkliftObj.transform.position = curForkliftpos.position;
        ForkliftObj.transform.rotation = curForkliftpos.rotation;
        
        levelNameText.text = "Level:" +level.ToString();// When the player reaches a new level it shows up on the screen
        UpdateHud();
		AdmobAd.Instance().HideBannerAd();
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance().RepositionBannerAd(AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance().ShowBannerAd();
		NGUITools.SetActive (TextWidgetWindow, true);
		NGUITools.SetActive (levelwindow, false);
		NGUITools.SetActive (karanlikwindow, false);
		NGUITools.SetActive (direksiyon, true);
		Time.timeScale = 1;
    }
    public void StartLevel() 
    { 
        StopAllCoroutines();//a level picked during the finish stops its LevelFinish
        carselectScript.SelectForklift();//choose the forklift
        ResetPosition();//initialize the objects and their positions
     
    }
    public void LoadContainer() 
    {
        ++loadedcontainers;
        --containers;
        UpdateHud();
        // The test is for exactly zero, so LevelFinish starts only on the call that empties the
        // count.
        if (containers == 0)
        {
            StartCoroutine(LevelFinish());
        }
    
    }
    void UpdateHud() 
    {
        containerSayisiText.text = (containers).ToString();
        loadedcontainerSayisiText.text = loadedcontainers.ToString();
    
    }

    IEnumerator LevelFinish() // If all the containers are being currently loaded on level is finished 
    {
		ScoreFlash.Push("Level Completed",Color.green);
		// The AudioSource is added on the first finish only; the bonus sound plays on every
		// finish.
		if(gameObject.GetComponent<AudioSource>()==null){

			AudioSource bonussound = gameObject.AddComponent<AudioSource>();
			bonussound.clip = soundBonus;
			bonussound.loop = false;

		}
		audio.Play();
		// WaitForSeconds uses scaled time, and these waits can finish because timeScale stays 1
		// until later in this coroutine.
		yield return new WaitForSeconds (3);
        if (UnityEngine.GameObject.FindWithTag("clone1") != null)
        {
            Destroy(UnityEngine.GameObject.FindWithTag("clone1"));
            
        }
        if (UnityEngine.GameObject.FindWithTag("clone2") != null)
        {
            Destroy(UnityEngine.GameObject.FindWithTag("clone2"));
        }
        // Destroy current level elements
		yield return new WaitForSeconds (2);
		AdmobAd.Instance().LoadInterstitialAd(false);
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance().RepositionBannerAd(AdmobAd.AdLayout.BottomCenter);
		AdmobAd.Instance().ShowBannerAd();
        // Time is frozen only after both waits, since a frozen timeScale would stall them.
        Time.timeScale = 0;//stop the game
        NGUITools.SetActive(direksiyon, false);//deactivate the steering wheel
		NGUITools.SetActive (karanlikwindow,true); 

        // With TotalLevel 8, finishing level 7 saves 8 and offers the next level. Finishing level
        // 8 leaves level unchanged and shows the completed window.
        if (level < TotalLevel) 
        {
			level++;
			// The saved value is what LockLevel compares against to unlock the level buttons.
			PlayerPrefs.SetInt("level",level);
			NGUITools.SetActive(levelfinishwindow,true);
			
        }
        else 
        {
			NGUITools.SetActive (gamecompletedwindow, true);//if the game is over the player is notfied

			AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.BottomCenter);
			AdmobAd.Instance().RepositionBannerAd(AdmobAd.AdLayout.BottomCenter);
			AdmobAd.Instance().ShowBannerAd();
			AdmobAd.Instance().LoadInterstitialAd(false);
			AdmobAd.Instance().ShowInterstitialAd();
        }
    }

    /// <summary>
    /// Switches to the truck and shows the help window while time is frozen; Help2CloseClicked
    /// continues from there.
    /// </summary>
    public void NextLevelClicked() 
    {
		NGUITools.SetActive (levelfinishwindow, false);
		carselectScript.SelectTruck();
		NGUITools.SetActive (karanlikwindow, true);
		NGUITools.SetActive (help2window, true);
        Time.timeScale = 0;

       
    }
    public void Help2CloseClicked() 
    {
		NGUITools.SetActive (karanlikwindow, false);
		NGUITools.SetActive (help2window, false);
		buttoncontrolScript.CarActivate();
        // Spawns the level already advanced by LevelFinish.
        ResetPosition();

        Time.timeScale = 1;
        
    }
	/// <summary>
	/// Closes the level menu and resumes without spawning a level.
	/// </summary>
	public void LevelMenuCloseClicked() 
	{
		AdmobAd.Instance().HideBannerAd();
		Time.timeScale = 1;

		NGUITools.SetActive (karanlikwindow, false);
		NGUITools.SetActive (levelwindow, false);
		NGUITools.SetActive (direksiyon, true);
	}
}
