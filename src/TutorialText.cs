/*
 * Runs a timed, text-only tutorial: Update shows the prompt for the current step and, on the first
 * frame of each of steps 1 to 8, starts Wait, which after waitFor seconds advances step and clears
 * stepDone for the next step. Step 9 starts no Wait, so the prompts stop there. Start first
 * removes the target groups for players 2 to 4 that GameStatus.NumPlayers says are absent. Once
 * all twelve target references compare equal to null, Update shows "Complete!" and starts
 * EndTutorial, which loads "testScene 1" after four seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using InControl;

public class TutorialText : MonoBehaviour {
	public int step = 1;
	private bool stepDone = false;

	public float waitFor = 3f;

	public GameObject text;

	public GameObject blue1;
	public GameObject green1;
	public GameObject yellow1;

	public GameObject red2;
	public GameObject blue2;
	public GameObject yellow2;

	public GameObject red3;
	public GameObject blue3;
	public GameObject green3;

	public GameObject red4;
	public GameObject green4;
	public GameObject yellow4;

	private InputDevice ICstate;
		
	void Start () {
		//Move text out of the way if it's covering the targets.
		Rect r = GetComponent<RectTransform>().rect;
		// With one player the prompt is pushed down by two and a half heights of this object's
		// rect; a 40-high rect moves it to y = -100.
		if (GameStatus.NumPlayers <= 1) {
			text.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -(r.height * 2.5f));
		} 
		if (GameStatus.NumPlayers < 4) {
			Destroy (red4);
			Destroy (green4);
			Destroy (yellow4);
		}
		if (GameStatus.NumPlayers < 3) {
			Destroy(red3);
			Destroy(blue3);
			Destroy(green3);
		}
		if (GameStatus.NumPlayers < 2) {
			Destroy(red2);
			Destroy(blue2);
			Destroy(yellow2);
		}
	}



	/// <summary>
	/// Prompts are picked by the value of step, not by the order of these blocks, so step 4 still
	/// shows before 5 and step 7 before 8.
	/// </summary>
	void Update () {
		if (step == 1) {
			GetComponent<Text> ().text = "Use Left Stick to move.";
			if (!stepDone) {
				stepDone = true;
				StartCoroutine ("Wait");
			}
		}

		if (step == 2) {
			GetComponent<Text> ().text = "Use Right Stick to aim.";
			if (!stepDone) {
				stepDone = true;
				StartCoroutine ("Wait");
			}
		}

		if (step == 3) {
			GetComponent<Text> ().text = "(You can press BACK to adjust your sensitivity.)";
			if (!stepDone) {
				stepDone = true;
				StartCoroutine ("Wait");
			}
		}
		if (step == 5) {
			GetComponent<Text> ().text = "Add bullets with A, B, X, Y.";
			if (!stepDone) {
				stepDone = true;
				StartCoroutine ("Wait");
			}
		}

		if (step == 4) {
			GetComponent<Text> ().text = "Press X to open your gun.";
			if (!stepDone) {
				stepDone = true;
				StartCoroutine ("Wait");
			}
		}


		if (step == 6) {
			GetComponent<Text> ().text = "Close your gun with Right Bumper.";
			if (!stepDone) {
				stepDone = true;
				StartCoroutine ("Wait");
			}
		}

		if (step == 8) {
			GetComponent<Text> ().text = "You can use Left Bumper to Aim Down Sights.";
			if (!stepDone) {
				stepDone = true;
				StartCoroutine ("Wait");
			}
		}

		if (step == 7) {
			GetComponent<Text> ().text = "Fire your gun with Right Bumper.";
			if (!stepDone) {
				stepDone = true;
				StartCoroutine ("Wait");
			}
		}

		if (step == 9) {
			GetComponent<Text> ().text = "Shoot the targets with the correct color bullets!";

		}

		// Unity's null comparison is also true for destroyed objects, so target groups removed in
		// Start count as done.
		if (blue1 == null && green1 == null && yellow1 == null &&
		    red2 == null && blue2 == null && yellow2 == null &&
		    red3 == null && blue3 == null && green3 == null &&
		    red4 == null && green4 == null && yellow4 == null) {
			GetComponent<Text> ().text = "Complete!";
			StartCoroutine ("EndTutorial");
		}
	}

	/// <summary>
	/// With waitFor at 3, step 9 is reached after eight waits, 8 × 3 = 24 seconds from the first
	/// frame.
	/// </summary>
	IEnumerator Wait() {
		yield return new WaitForSeconds (waitFor);

		step += 1;
		stepDone = false;
	}

	IEnumerator EndTutorial() {
		yield return new WaitForSeconds (4f);
		Application.LoadLevel ("testScene 1");
	}
}
