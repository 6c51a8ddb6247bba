using UnityEngine;
using UnityEngine.UI;


public class MainMenu : MonoBehaviour {

	public Texture titleImage;
	public Texture playIcon;
	public Texture optionsIcon;
	public Texture crystalIcon;
	/// <summary>
	/// Static crystal count shared across scenes, loaded and saved by GameController.
	/// </summary>
	public static int crystal;
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
	
	}

}
