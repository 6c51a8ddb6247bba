/*
 * Keeps one object with this component alive across scene loads: the first copy to wake becomes
 * the static Instance, and any later copy destroys its own GameObject.
 */
using UnityEngine;

public class MusicContinue : MonoBehaviour {
	

	private static MusicContinue instance = null;

	// Use this for initialization
	void Start () {

        
	}
	
	// Update is called once per frame
	void Update () {

        
	}

    public static MusicContinue Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        // Only the registered instance gets here, because duplicates return right after Destroy.
        DontDestroyOnLoad(this.gameObject);
    }
}
