/*
 * Each frame, drives one hinge joint's motor toward the angle in targetpos, which FIGHTCONTROL
 * sets for poses and attacks. When hp drops below 1 the motor goes slack. The joint named Head
 * also loses hp to fast hands, feet or BOX, and when out of hp it marks its torso's FIGHTCONTROL
 * as dead.
 */
using UnityEngine;

[System.Serializable]
public class JOINTCONTROLER : MonoBehaviour {
	public int force = 1000;
	public int maxforce = 1000;
	public int targetpos;
	public float colr = 1;
	public float colg = 1;
	public float colb = 1;
	public GameObject torso;
	public int hp = 1;
	
	// Use this for initialization
	public virtual void  Start (){
		
		renderer.material.color = new Color(colr,colg,colb);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		renderer.material.color = new Color(colr,colg,colb);
		
		JointMotor motor = hingeJoint.motor;
		motor.force = this.force;
		// Integer division: with 1000, maxforce/90 is 11, so a joint at 0 degrees aiming for 90
		// gets a target velocity of 990, which shrinks as it nears the target.
		motor.targetVelocity = maxforce/90*(targetpos - hingeJoint.angle);
		hingeJoint.motor = motor;

		
		// FIGHTCONTROL zeroes every joint's hp on death, so this branch makes the whole body limp.
		if (hp < 1){
		motor.force = 0;
		motor.targetVelocity = 0;
		hingeJoint.motor = motor;
		if (name == "Head"){
			((FIGHTCONTROL) torso.GetComponent(typeof(FIGHTCONTROL))).alive = 0;
		}
		}
		
	}
	
	public virtual void  OnCollisionEnter (Collision collision){
		if (name == "Head"){
		// A hit counts only when the other body moves faster than 5 units per second; with the
		// default hp of 1, a single hit kills the head.
		if (collision.collider.gameObject.rigidbody != null && collision.collider.gameObject.rigidbody.velocity.magnitude > 5){
			if (collision.collider.gameObject.name == "L.Hand"){
				hp--;
				((FIGHTCONTROL) torso.GetComponent(typeof(FIGHTCONTROL))).hitaudio();
			}
			if (collision.collider.gameObject.name == "R.Hand"){
				hp--;
				((FIGHTCONTROL) torso.GetComponent(typeof(FIGHTCONTROL))).hitaudio();
			}
			if (collision.collider.gameObject.name == "L.Foot"){
				hp--;
				((FIGHTCONTROL) torso.GetComponent(typeof(FIGHTCONTROL))).hitaudio();
			}
			if (collision.collider.gameObject.name == "R.Foot"){
				hp--;
				((FIGHTCONTROL) torso.GetComponent(typeof(FIGHTCONTROL))).hitaudio();
			}
			if (collision.collider.gameObject.name == "BOX"){
				hp--;
				((FIGHTCONTROL) torso.GetComponent(typeof(FIGHTCONTROL))).hitaudio();
			}
		}
		}
	}
	
	public virtual void  Main (){
		
	}
}
