using UnityEngine;

public class ButtonSendAchievement : MonoBehaviour {

	public AchievementNotification AN;//AchievementNotification object.
	public int achievementID;//the achievement corrisponding to this button
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Pops up an achievement.
	/// </summary>
	void OnClick(){
		// NGUI calls OnClick on this object. AN must be assigned or this throws.
		AN.AddAchievement(achievementID);
	}
	
}
