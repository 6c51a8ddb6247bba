/*
 * Player projectile that flies along x, rightward with the default 0.5, damages an Enemy's Health
 * on contact, and is removed there or at Boundary2.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public int damagepower;

	public float speed= 0.5f;
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (speed, 0) ;
	}
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.tag =="Enemy"){
			coll.gameObject.GetComponent<Health>().doDamage (damagepower);
			Destroy(gameObject);
			}
		else if(coll.gameObject.tag =="Boundary2"){
				Destroy(gameObject);
		}
		}		
}
