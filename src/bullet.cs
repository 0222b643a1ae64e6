/*
 * Projectile that records its spawn time in Start, turns on the trail child matching bulletType
 * (None turns on no trail) and sets its velocity to speed along its forward axis. Update destroys
 * it once lifetime seconds have passed, and each collision spawns a sparks instance at the first
 * contact point.
 */
using UnityEngine;

public class bullet : MonoBehaviour {

	public float speed = 100f;
	public float lifetime = 3f;
	public enum bulletTypes {Red, Green, Yellow, Blue, None};
	public bulletTypes bulletType;

	public GameObject redTrail;
	public GameObject greenTrail;
	public GameObject yellowTrail;
	public GameObject blueTrail;

	private float birthTime;

	public GameObject sparks;
	public GameObject owner;

	void Start () {
		//set time of instantiation
		birthTime = Time.time;

		if (bulletType == bulletTypes.Red) {
			redTrail.SetActive(true);
		}
		else if (bulletType == bulletTypes.Yellow) {
			yellowTrail.SetActive(true);
		} 
		else if (bulletType == bulletTypes.Green) {
			greenTrail.SetActive(true);
		} 
		else if (bulletType == bulletTypes.Blue) {
			blueTrail.SetActive(true);
		} 

		//get velocity
		gameObject.GetComponent<Rigidbody>().velocity = transform.forward * speed; 
	
	}

	void Update () {
		//remove the bullet once its lifetime is over
		if (Time.time > birthTime + lifetime) {
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision collision) {
		ContactPoint contact = collision.contacts [0];
		Vector3 pos = contact.point;
		GameObject instancesparks = Instantiate (sparks);
		instancesparks.transform.position = pos;

	}
}
