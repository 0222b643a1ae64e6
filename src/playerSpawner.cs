using UnityEngine;

public class playerSpawner : MonoBehaviour {

	public static playerSpawner S;

	public GameObject[] players;		//player prefabs, index player number minus one
	public Transform[] spawnPoints;		//spawn points, index spawn point number minus one

	void Awake () {
		S = this;
	}

	//one player per pad, each at its own point
	void Start () {
		for (int i = 1; i <= GameStatus.NumPlayers; i++) {
			SpawnPlayer(i, i);
		}
	}

	public void SpawnPlayer (int player, int spawnPoint) {
		GameObject newPlayer = Instantiate(players[player - 1]);
		newPlayer.transform.position = spawnPoints[spawnPoint - 1].position;
		newPlayer.transform.rotation = spawnPoints[spawnPoint - 1].rotation;
	}
}
