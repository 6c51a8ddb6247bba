/*
 * A player melee unit that, while touching an Enemy, deals one damage to its Health at most once
 * per second and clears the attack animation once a second has passed.
 */
using UnityEngine;

public class MeleeUnitAi : MonoBehaviour {
	private float lastAttack ;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if (Time.time - lastAttack > 1) {
			GetComponent<Animator> ().SetBool ("IsAttacking", false);}
		}
	void OnCollisionStay2D(Collision2D coll){
		if(coll.gameObject.tag == "Enemy" && Time.time - lastAttack >= 1)
		{
			GetComponent<Animator> ().SetBool ("IsAttacking", true);
			coll.gameObject.GetComponent<Health>().doDamage (1);
			lastAttack = Time.time ;
		}
	}
}
