/*
 * Every interval seconds, casts a rightward ray from x = -1 on the boss's row, spawns a boss
 * bullet only when the first collider hit is a Unit, UnitDef or General, and sets IsFiring to
 * match.
 */
using UnityEngine;

public class FiringBoss : MonoBehaviour {
	
	public GameObject prefab;
	public Transform bossbulletSpawn;
	Animator anim;
	public float interval;
	// Use this for initialization
	void Start () {
		
		anim = GetComponent<Animator>();
		InvokeRepeating ("Shoot", 0, interval);
		
	}
	void Shoot(){
		Vector2 point = transform.position;
		RaycastHit2D hit = Physics2D.Raycast (new Vector2(-1, point.y),new Vector2(1,0));
		
		if (hit.collider != null && (hit.collider.gameObject.tag == "Unit"||hit.collider.gameObject.tag == "UnitDef"||hit.collider.gameObject.tag == "General")) {
				anim.SetBool("IsFiring", true);
				Instantiate(prefab, bossbulletSpawn.position, Quaternion.identity);
		}
		else{
			anim.SetBool ("IsFiring", false);
		}
	}
	
	
}
