using UnityEngine;

/// <summary>
/// Per-unit entry for the build menu: a preview image and a price.
/// </summary>
public class BuildInfo : MonoBehaviour {
	public Texture previewImage;
	public int price;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
