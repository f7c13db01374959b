/*
 * On click, destroys any tagged level clones and then starts the level whose number is this
 * object's name parsed as an integer.
 */
using UnityEngine;

public class Levels : MonoBehaviour {

	public LevelManager levelmanager;
    
	void OnClick()
	{  if(GameObject.FindWithTag("clone1")!=null)
        {
            Destroy(GameObject.FindWithTag("clone1"));
        }
        if (GameObject.FindWithTag("clone2") != null)
        {
            Destroy(GameObject.FindWithTag("clone2"));
        }
		if(levelmanager)
		{
			levelmanager.GetSetLevel = int.Parse(name);
			levelmanager.StartLevel();
		}
	}
}
