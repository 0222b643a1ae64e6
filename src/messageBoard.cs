using UnityEngine;

public class messageBoard : MonoBehaviour {

	private float clearTime;

	//shows the message on this board's text for the given time; a newer message replaces it
	public void displayMessage(string message, float time) {
		GetComponent<TextMesh>().text = message;
		clearTime = Time.time + time;
	}

	void Update () {
		if (Time.time >= clearTime) {
			GetComponent<TextMesh>().text = "";
		}
	}
}
