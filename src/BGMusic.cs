using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof (AudioSource))]
public class BGMusic : MonoBehaviour {

    private int myIterator = 0;
    public List<AudioClip> myList = new List<AudioClip>() { };


    // Use this for initialization
    void Start()
    {
        //play the music
        audio.clip = myList[myIterator];
        // myList needs at least one clip, or indexing throws here.
        audio.volume = 0.3f;
        audio.Play();     
    }
    void Update()
    {
        //If the song ends play the next one
        if (!audio.isPlaying)
        {
            
            // Wraps to the first clip after the last; a single clip just repeats.
            if (myIterator >= myList.Count - 1)
            {
                myIterator = 0;
            }
            else
            {
                myIterator++;
            }
            audio.clip = myList[myIterator];
            audio.Play();
          
        }
    }
	
}
