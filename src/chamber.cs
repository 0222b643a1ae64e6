/*
 * Tracks which bullet color one chamber holds and shows the matching model. Each Load method
 * activates exactly one of the four colored objects and sets bulletType. Empty hides all four,
 * resets bulletType to None and shows the casing. Pop hides the casing and launches a separate
 * ejected-casing instance.
 */
using UnityEngine;

public class chamber : MonoBehaviour {

	public GameObject red;
	public GameObject green;
	public GameObject yellow;
	public GameObject blue;
	public GameObject casing;
	public GameObject ejectCasing;
	public Transform eject;

	public bullet.bulletTypes bulletType = bullet.bulletTypes.None;

	// Use this for initialization
	void Start () {
	
	}

	public void Empty() {
		red.SetActive (false);
		green.SetActive (false);
		yellow.SetActive (false);
		blue.SetActive (false);
		bulletType = bullet.bulletTypes.None;
		casing.SetActive (true);
	}

	public void Pop(Vector3 vel) {
		casing.SetActive (false);
		// The ejected copy starts at the eject transform with the caller's velocity, then gets a
		// 200-unit push along this chamber's downward axis.
		GameObject eCasing = Instantiate(ejectCasing);
		eCasing.transform.position = eject.position;
		eCasing.transform.rotation = eject.rotation;
		eCasing.GetComponent<Rigidbody>().velocity = vel;
		eCasing.GetComponent<Rigidbody> ().AddForce (transform.up * -200f);
	}

	public void LoadRed() {
		red.SetActive (true);
		green.SetActive (false);
		yellow.SetActive (false);
		blue.SetActive (false);
		bulletType = bullet.bulletTypes.Red;
	}

	public void LoadGreen() {
		red.SetActive (false);
		green.SetActive (true);
		yellow.SetActive (false);
		blue.SetActive (false);
		bulletType = bullet.bulletTypes.Green;
	}

	public void LoadYellow() {
		red.SetActive (false);
		green.SetActive (false);
		yellow.SetActive (true);
		blue.SetActive (false);
		bulletType = bullet.bulletTypes.Yellow;
	}

	public void LoadBlue() {
		red.SetActive (false);
		green.SetActive (false);
		yellow.SetActive (false);
		blue.SetActive (true);
		bulletType = bullet.bulletTypes.Blue;
	}
}
