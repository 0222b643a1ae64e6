/*
 * Controls the scene: Start plays this object's AudioSource after musicStartDelay, Return reloads
 * the current scene and Escape loads mainMenuName. gameEnd waits 5 seconds, resets
 * GameStatus.Timer to 180, then loads playerSelect from the scene named tutorial or WinScene from
 * any other scene.
 */
using UnityEngine;
using System.Collections;

public class levelController : MonoBehaviour 
{
	public string mainMenuName;
	public float musicStartDelay = 4.5f;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine("startMusic");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Return))
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(mainMenuName);
		}
	}

	public void gameEnd()
	{
		StartCoroutine ("endGame");
	}

	IEnumerator endGame()
	{
		yield return new WaitForSeconds (5);
		GameStatus.Timer = 180;
		if (string.Compare(Application.loadedLevelName, "tutorial") == 0) {
			Application.LoadLevel ("playerSelect");
		}
		else
		{
			Application.LoadLevel ("WinScene");
		}
	}

	IEnumerator startMusic()
	{
		yield return new WaitForSeconds (musicStartDelay);
		gameObject.GetComponent<AudioSource> ().Play ();
	}
}
