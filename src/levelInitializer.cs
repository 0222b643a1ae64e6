/*
 * In Awake, gives each player ticked in the Inspector an active, alive state in GameStatus and
 * stores their count as NumPlayers, before any script in the scene runs its Start.
 */
using UnityEngine;




public class levelInitializer : MonoBehaviour {
 
	private int numPlayers = 0;

	public bool P1 = false;
	public bool P2 = false;
	public bool P3 = false;
	public bool P4 = false;

	private GameStatus.playerState initState;
	void Awake () 
	{
		initState.active = true;
		initState.alive = true;

		if (P1) {
			numPlayers++;
			GameStatus.P1State = initState;
		}

		if (P2) {
			numPlayers++;
			GameStatus.P2State = initState;
		}

		if (P3) {
			numPlayers++;
			GameStatus.P3State = initState;
		}

		if (P4) {
			numPlayers++;
			GameStatus.P4State = initState;
		}

		GameStatus.NumPlayers = numPlayers;
	}
}
