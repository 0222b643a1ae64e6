/*
 * Controller-driven main menu built as a coroutine state machine. GoToState sets state and starts
 * the coroutine whose name is the state name plus "State". Each such coroutine moves cursorBox,
 * waits selectionDelay, then polls device 0 every frame until state changes, so the old loop ends
 * on its next check. Start sets state without starting any coroutine; Update calls
 * GoToState("Start") once startDelay has passed. Action1 on Start runs startGame, which copies the
 * menu settings into GameStatus, fades out and loads the chosen scene.
 */
using InControl;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;


public class mainMenu : MonoBehaviour {

	/// <summary>
	/// Members must match the coroutine names without "State", since GoToState builds each name as
	/// a string.
	/// </summary>
	public enum State
	{
		Start,
		Options,
		Bloom,
		Antialiasing,
		SSAO,
		DepthOfField,
		Back,
		Exit
	}
	public enum Modes
	{
		LastMan,
		Deathmatch
	}

	public float startDelay;
	private float wakeTime;
	private bool gameStarted;

	public Modes gameMode = Modes.Deathmatch;

	/// <summary>
	/// Graphics toggles, all starting on; startGame copies them into GameStatus.GameOptions.
	/// </summary>
	private bool bloom = true;
	private bool AA = true;
	private bool SSAO = true;
	private bool DoF = true;


	public float selectionDelay = 0.5f;

	public State state;

	public GameObject cursorBox;
	public GameObject StartButton;
	public GameObject OptionsButton;
	public GameObject BloomButton;
	public GameObject AntialiasingButton;
	public GameObject SSAOButton;
	public GameObject DepthOfFieldButton;
	public GameObject BackButton;
	public GameObject ExitButton;
	public GameObject Mode;
	public GameObject playerCounter;

	public int numPlayers;

	public GameObject fader;

	public float GameTime = 180;
	public string levelToLoad;
	public string tutorial;

	private GameStatus.playerState initState;


	void FixedUpdate () 
	{
		// Refreshed every fixed step from the connected device count, so this public value is
		// overwritten whatever the Inspector holds.
		numPlayers = InControl.InputManager.Devices.Count;
		playerCounter.GetComponent<TextMesh> ().text = "Players Detected: " + numPlayers;
	}

	IEnumerator StartState()
	{
		Debug.Log("Selection = Start");
		cursorBox.transform.position = StartButton.transform.position;
		// StartCoroutine runs this method up to its first yield in the same frame. Without this
		// wait, the press that caused the transition could be read again here; Action1 on Options,
		// for example, would at once toggle Bloom.
		yield return new WaitForSeconds(selectionDelay);
		while (state == State.Start)
		{
			// With no device connected, each frame is skipped rather than indexing an empty list.
			if (InputManager.Devices.Count == 0) { yield return 0; continue; }
			InputDevice ICState = InputManager.Devices[0];
			if ( ICState.Action1.WasPressed )
			{
				StartCoroutine("startGame");                          
			}
			if ( ICState.DPadDown.WasPressed )
			{
				GoToState("Options");                          
			}

			// Either direction flips between the two modes; LastMan carries the tutorial label and
			// loads the tutorial scene in startGame.
			if (ICState.DPadLeft.WasPressed || ICState.DPadRight.WasPressed) 
			{
				if (gameMode == Modes.LastMan) 
				{
					gameMode = Modes.Deathmatch;
					Mode.GetComponent<TextMesh>().text = "< Deathmatch >";
				}
				else
				{
					gameMode = Modes.LastMan;
					Mode.GetComponent<TextMesh>().text = "< Tutorial >";
				}

			}
			yield return 0;
		}
	}

	IEnumerator OptionsState()
	{
		Debug.Log("Selection = Options");
		cursorBox.transform.position = OptionsButton.transform.position;
		yield return new WaitForSeconds(selectionDelay);
		while (state == State.Options)
		{
			if (InputManager.Devices.Count == 0) { yield return 0; continue; }
			InputDevice ICState = InputManager.Devices[0];
			if ( ICState.Action1.WasPressed )
			{
				// Swaps the top-level buttons for the options submenu; BackState reverses exactly
				// this set.
				StartButton.SetActive(false);
				OptionsButton.SetActive(false);
				ExitButton.SetActive(false);

				BloomButton.SetActive(true);
				AntialiasingButton.SetActive(true);
				SSAOButton.SetActive(true);
				DepthOfFieldButton.SetActive(true);
				BackButton.SetActive(true);

				GoToState("Bloom");                          
			}
			if ( ICState.DPadUp.WasPressed )
			{
				GoToState("Start");                          
			}		
			if ( ICState.DPadDown.WasPressed )
			{
				GoToState("Exit");                          
			}
			yield return 0;
		}
	}

	IEnumerator ExitState()
	{
		Debug.Log("Selection = Exit");
		cursorBox.transform.position = ExitButton.transform.position;
		yield return new WaitForSeconds(selectionDelay);
		while (state == State.Exit)
		{
			if (InputManager.Devices.Count == 0) { yield return 0; continue; }
			InputDevice ICState = InputManager.Devices[0];
			if ( ICState.Action1.WasPressed )
			{
				Application.Quit();
			}
			if ( ICState.DPadUp.WasPressed )
			{
				GoToState("Options");                          
			}		
			yield return 0;
		}
	}

	IEnumerator BloomState()
	{
		Debug.Log("Selection = Bloom");
		cursorBox.transform.position = BloomButton.transform.position;
		yield return new WaitForSeconds(selectionDelay);
		while (state == State.Bloom)
		{
			if (InputManager.Devices.Count == 0) { yield return 0; continue; }
			InputDevice ICState = InputManager.Devices[0];
			if ( ICState.Action1.WasPressed )
			{
				if (bloom)
				{
					bloom = false;
					// The Bloom, Antialiasing and AmbientOcclusion components are looked up on
					// this same GameObject.
					GetComponent<Bloom>().enabled = false;
					BloomButton.GetComponent<TextMesh>().text = "Bloom: OFF";
				}
				else
				{
					bloom = true;
					GetComponent<Bloom>().enabled = true;
					BloomButton.GetComponent<TextMesh>().text = "Bloom: ON";
				}
			}		
			if ( ICState.DPadDown.WasPressed )
			{
				GoToState("Antialiasing");                          
			}
			yield return 0;
		}
	}

	IEnumerator AntialiasingState()
	{
		Debug.Log("Selection = Antialiasing");
		cursorBox.transform.position = AntialiasingButton.transform.position;
		yield return new WaitForSeconds(selectionDelay);
		while (state == State.Antialiasing)
		{
			if (InputManager.Devices.Count == 0) { yield return 0; continue; }
			InputDevice ICState = InputManager.Devices[0];
			if ( ICState.Action1.WasPressed )
			{
				if (AA)
				{
					AA = false;
					GetComponent<Antialiasing>().enabled = false;
					AntialiasingButton.GetComponent<TextMesh>().text = "Antialiasing: OFF";
				}
				else
				{
					AA = true;
					GetComponent<Antialiasing>().enabled = true;
					AntialiasingButton.GetComponent<TextMesh>().text = "Antialiasing: ON";
				}
			}	
			if ( ICState.DPadUp.WasPressed )
			{
				GoToState("Bloom");                          
			}		
			if ( ICState.DPadDown.WasPressed )
			{
				GoToState("SSAO");                          
			}
			yield return 0;
		}
	}

	IEnumerator SSAOState()
	{
		Debug.Log("Selection = SSAO");
		cursorBox.transform.position = SSAOButton.transform.position;
		yield return new WaitForSeconds(selectionDelay);
		while (state == State.SSAO)
		{
			if (InputManager.Devices.Count == 0) { yield return 0; continue; }
			InputDevice ICState = InputManager.Devices[0];
			if ( ICState.Action1.WasPressed )
			{
				if (SSAO)
				{
					SSAO = false;
					GetComponent<UnityStandardAssets.CinematicEffects.AmbientOcclusion>().enabled = false;
					SSAOButton.GetComponent<TextMesh>().text = "SSAO: OFF";
				}
				else
				{
					SSAO = true;
					GetComponent<UnityStandardAssets.CinematicEffects.AmbientOcclusion>().enabled = true;
					SSAOButton.GetComponent<TextMesh>().text = "SSAO: ON";
				}
			}	
			if ( ICState.DPadUp.WasPressed )
			{
				GoToState("Antialiasing");                          
			}		
			if ( ICState.DPadDown.WasPressed )
			{
				GoToState("DepthOfField");                          
			}
			yield return 0;
		}
	}

	IEnumerator DepthOfFieldState()
	{
		Debug.Log("Selection = DepthOfField");
		cursorBox.transform.position = DepthOfFieldButton.transform.position;
		yield return new WaitForSeconds(selectionDelay);
		while (state == State.DepthOfField)
		{
			if (InputManager.Devices.Count == 0) { yield return 0; continue; }
			InputDevice ICState = InputManager.Devices[0];
			if ( ICState.Action1.WasPressed )
			{
				// Unlike the other toggles, this one changes no component here; the flag leaves
				// this scene only through GameOptions.DoF in startGame.
				if (DoF)
				{
					DoF = false;
					DepthOfFieldButton.GetComponent<TextMesh>().text = "Depth of Field: OFF";
				}
				else
				{
					DoF = true;
					DepthOfFieldButton.GetComponent<TextMesh>().text = "Depth of Field: ON";
				}
			}	
			if ( ICState.DPadUp.WasPressed )
			{
				GoToState("SSAO");                          
			}		
			if ( ICState.DPadDown.WasPressed )
			{
				GoToState("Back");                          
			}
			yield return 0;
		}
	}

	IEnumerator BackState()
	{
		Debug.Log("Selection = Back");
		cursorBox.transform.position = BackButton.transform.position;
		yield return new WaitForSeconds(selectionDelay);
		while (state == State.Back)
		{
			if (InputManager.Devices.Count == 0) { yield return 0; continue; }
			InputDevice ICState = InputManager.Devices[0];
			if ( ICState.Action1.WasPressed )
			{
				StartButton.SetActive(true);
				OptionsButton.SetActive(true);
				ExitButton.SetActive(true);
				
				BloomButton.SetActive(false);
				AntialiasingButton.SetActive(false);
				SSAOButton.SetActive(false);
				DepthOfFieldButton.SetActive(false);
				BackButton.SetActive(false);
				
				GoToState("Options");                          
			}
			if ( ICState.DPadUp.WasPressed )
			{
				GoToState("DepthOfField");                          
			}
			yield return 0;
		}
	}
	/// <summary>
	/// Only sets state; no menu coroutine runs until Update's startDelay check passes, so input is
	/// ignored until then.
	/// </summary>
	void Start () {
		wakeTime = Time.time;
		state = State.Start;


	}

	void Update () 
	{
		if (!gameStarted)
		{
			if (Time.time > wakeTime + startDelay)
			{
				gameStarted = true;
				GoToState("Start");
			}
		}
	}

	void GoToState(string stateName) 
	{
		// Enum.Parse is case-sensitive here and throws on any name that is not a State member.
		state = (State)System.Enum.Parse(typeof(State), stateName);
		string stateExec = stateName + "State";
		// The coroutine is started by string, so its name is only checked at run time. The
		// previous coroutine is not stopped here; it ends itself on its next state check.
		StartCoroutine(stateExec);
	}

	IEnumerator startGame() 
	{
		GameStatus.options initOptions;
		initOptions.bloom = bloom;
		initOptions.AA = AA;
		initOptions.SSAO = SSAO;
		initOptions.DoF = DoF;
		GameStatus.GameOptions = initOptions;
		GameStatus.LastMan = false;
		GameStatus.P1Score = 0;
		GameStatus.P2Score = 0;
		GameStatus.P3Score = 0;
		GameStatus.P4Score = 0;
		GameStatus.Timer = GameTime;

		initState.active = true;
		initState.alive = true;
		GameStatus.P1State = initState;
		// Player 1 always gets a state; players 2 to 4 only when that many devices are connected,
		// so 3 devices fill P1 to P3.
		if (InputManager.Devices.Count > 1) {
			GameStatus.P2State = initState;
		}
		if (InputManager.Devices.Count > 2) {
			GameStatus.P3State = initState;
		}
		if (InputManager.Devices.Count > 3) {
			GameStatus.P4State = initState;
		}
		// startGame is only reached from device 0's Action1, so this value is at least 1 when it
		// runs.
		GameStatus.NumPlayers = InputManager.Devices.Count;

		GameStatus.GameStarted = false;
		GameStatus.GameStartTimer = 4f;
		// Drives the fader's fadeIn toward opaque; the scene loads one second later whether or not
		// the fade has finished.
		fader.GetComponent<fadeIn> ().targetAlpha = 1f;
		fader.GetComponent<fadeIn> ().fadeSpeed = 1;
		yield return new WaitForSeconds (1);

		// LastMan, shown as "< Tutorial >", loads the scene named by tutorial; Deathmatch loads
		// levelToLoad.
		if (gameMode == Modes.LastMan) {
			Application.LoadLevel (tutorial);
		} 
		else 
		{
			Application.LoadLevel (levelToLoad);
		}
	}
}
