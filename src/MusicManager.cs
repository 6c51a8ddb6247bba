using UnityEngine;

public class MusicManager : MonoBehaviour {
	public AudioClip newbgm;
	// Use this for initialization
	void Start () {

		
	}
	
	// Update is called once per frame
	void Update () {

		
	}

	void Awake(){
		// An object named BGM with an audio source must already exist.
		GameObject bgmanager = GameObject.Find ("BGM");
		bgmanager.audio.clip = newbgm;
		bgmanager.audio.Play ();

	}

}
