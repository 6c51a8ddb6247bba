/*
 * Boss projectile that moves along x at a speed set once in Start, leftward with the default -0.5,
 * and is destroyed on hitting a player unit or Boundary1.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour {
	
	public int damagepower;
	public float speed= -0.5f;
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (speed, 0) ;
	}
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.tag =="Unit" || coll.gameObject.tag =="UnitDef" || coll.gameObject.tag =="General"){
			// Defender units keep their hit points in DefendHealth and all other player units in
			// Health.
			if(coll.gameObject.tag =="UnitDef")
			{coll.gameObject.GetComponent<DefendHealth>().doDamage (damagepower);}
			else
			{coll.gameObject.GetComponent<Health>().doDamage (damagepower);}
			Destroy(gameObject);
		}
		else if(coll.gameObject.tag =="Boundary1"){
			Destroy(gameObject);
		}
	}
}
