/*
 * Every interval seconds, casts a leftward ray from x = 1 on this unit's row and fires a bullet
 * only if the first collider hit is an Enemy or Boss, setting IsFiring to match.
 */
using UnityEngine;

public class Firing : MonoBehaviour {

	public GameObject prefab;
	public Transform bulletSpawn;
	Animator anim;
	public float interval;
	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator>();
		InvokeRepeating ("Shoot", 0, interval);

	}
	void Shoot(){
		Vector2 point = transform.position;
		// The ray starts at a fixed x, not at the unit, so the first collider left of x = 1
		// decides.
		RaycastHit2D hit = Physics2D.Raycast (new Vector2(1, point.y),new Vector2(-1,0));

		if (hit.collider != null && (hit.collider.gameObject.tag == "Enemy"||hit.collider.gameObject.tag == "Boss")) {
				anim.SetBool("IsFiring", true);
				Instantiate(prefab, bulletSpawn.position, Quaternion.identity);
		}
		else{
				anim.SetBool ("IsFiring", false);
				}
	}


}
