using UnityEngine;

public class BuildMenu : MonoBehaviour {
	public Texture resourceImage;
	public BuildInfo[] units;
	GameObject cur;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//In case the unit has been spawned.
		if (cur != null) {
			//Move our unit at the mouse's position.
			Vector3 p = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// The z from ScreenToWorldPoint is dropped to 0 so the unit does not sit at the
			// camera's depth.
			cur.transform.position = new Vector2 (p.x, p.y);
			//When we chose the building spot.
			if (Input.GetMouseButton (0)) {
				//Check if we chose the right spot.
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				// This is a 3D raycast, so the spot needs a 3D collider named BuildPlace.
				if (Physics.Raycast (ray, out hit) && hit.collider.name == "BuildPlace") {
					//We make sure that we move the build to the correct spot.
					cur.transform.position = hit.transform.position;
					// Clearing cur ends the follow-the-mouse loop and leaves the unit placed.
					cur = null;
					//Release pointer
				}
			
			}
		}
		
	}

	 void OnGUI(){
	
}
}
