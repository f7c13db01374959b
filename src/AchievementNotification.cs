using UnityEngine;

public class AchievementNotification : MonoBehaviour {

	public GameObject notificationwindow;
	public UILabel achievementNameText;
	public string[] achievementNames;//indexed by achievement id
	public float showTime = 3f;

	private float hideTime;

	/// <summary>
	/// Shows the achievement's name in the window for showTime seconds. A new call restarts the time.
	/// </summary>
	public void AddAchievement(int id)
	{
		achievementNameText.text = achievementNames[id];
		NGUITools.SetActive(notificationwindow, true);
		hideTime = Time.time + showTime;
	}

	void Update()
	{
		if (notificationwindow.activeSelf && Time.time >= hideTime)
		{
			NGUITools.SetActive(notificationwindow, false);
		}
	}
}
