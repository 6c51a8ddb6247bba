/*
 * Walks an enemy leftward. While it touches a player unit, it stops and strikes for one damage at
 * most once per second. Update restarts the walk and clears the attack animation once a second has
 * passed since the last strike, and reaching Boundary1 removes the enemy.
 */
using UnityEngine;

public class EnemyAi : MonoBehaviour {
	private float lastAttack ;
	public float speed= 0.1f;
	// Use this for initialization
	void Start () {
		// This speed, 1.25 times the walking speed, lasts only until Update's check passes, and
		// since lastAttack starts at 0 that is the first frame after one second of game time.
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (-1.25f, 0) * speed;
				}
	
	// Update is called once per frame
	void Update () {
		if (Time.time - lastAttack > 1) {
			GetComponent<Animator>().SetBool ("IsAttacking", false);
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (-1, 0) * speed;
		}
		
	}
	void OnCollisionStay2D(Collision2D coll){
		if(coll.gameObject.tag == "Unit" && coll.gameObject.tag!="Enemy" && coll.gameObject.tag!="Boundary1" && coll.gameObject.tag!="Boundary2"
		   && Time.time - lastAttack >= 1f || coll.gameObject.tag =="General" && coll.gameObject.tag!="Enemy" && coll.gameObject.tag!="Boundary1" && coll.gameObject.tag!="Boundary2"
		   && Time.time - lastAttack>=1 || coll.gameObject.tag == "UnitDef" && coll.gameObject.tag!="Enemy" && coll.gameObject.tag!="Boundary1" && coll.gameObject.tag!="Boundary2"
		&& Time.time - lastAttack>=1){//For boss battle
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			GetComponent<Animator>().SetBool ("IsAttacking", true);
			if (coll.gameObject.tag == "Unit" || coll.gameObject.tag =="General")
			{coll.gameObject.GetComponent<Health>().doDamage (1);}
			else if (coll.gameObject.tag == "UnitDef")
			{	coll.gameObject.GetComponent<DefendHealth>().doDamage (1);
			}
			// Stamping the time gates the next strike and keeps Update from resuming the walk for
			// one second.
			lastAttack = Time.time ;
				}
		}
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.tag =="Boundary1"){
			Destroy(gameObject);
			}
		}


}
