using UnityEngine;

public class SettingsWindow : MonoBehaviour {

	public AchievementNotification AN;//AchievementNotification object.
    public UIProgressBar[] musicBars;//all the progress bars for the music visualizers
	
    void Start () {
        
	}
	
	/// <summary>
	/// Pops up achievement 1
	/// </summary>
	public void SoundAchievement(){
        // Always sends achievement 1. AN must be assigned in the inspector.
        AN.AddAchievement( 1 );
    }
	
}
