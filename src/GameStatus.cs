/*
 * Keeps match-wide state in static fields behind static get/set properties, so every player
 * instance reads the same player count, scores, player states, options and timers without a scene
 * reference. Nothing here changes a value except these setters. Defaults are no players, LastMan
 * on, a 180 s Timer, and zero or false for the rest.
 */
using UnityEngine;
using XInputDotNetPure;

public class GameStatus : MonoBehaviour {

	/// <summary>
	/// Image-effect toggles that FPSControl.Start applies to each player camera.
	/// </summary>
	public struct options{
		public bool bloom;
		public bool AA;
		public bool SSAO;
		public bool DoF;
	}

	/// <summary>
	/// Because this is a struct, a property returns a copy, so callers must assign a whole new
	/// value rather than set one field through P1State.
	/// </summary>
	public struct playerState{
		public bool active;
		public bool alive;
	}
	static int numPlayers = 0;
	/// <summary>
	/// Starts true, which in FPSControl turns off scoring and respawns until it is set to false.
	/// </summary>
	static bool lastMan = true;
	static playerState p1State;
	static playerState p2State;
	static playerState p3State;
	static playerState p4State;
	static int p1Score;
	static int p2Score;
	static int p3Score;
	static int p4Score;
	static options gameOptions;
	/// <summary>
	/// In seconds; FPSControl ends a player's control once this reaches 0 or below.
	/// </summary>
	static float timer = 180f;
	/// <summary>
	/// All players' countdowns share this value, each subtracting its share per physics step.
	/// </summary>
	static float gameStartTimer;
	static bool gameStarted;
	static int winner;

	public static int NumPlayers{
		get{
			return numPlayers;
		}
		set{
			numPlayers = value;
		}
	}

	public static bool LastMan{
		get{
			return lastMan;
		}
		set{
			lastMan = value;
		}
	}

	public static playerState P1State{
		get{
			return p1State;
		}
		set{
			p1State = value;
		}
	}

	public static playerState P2State{
		get{
			return p2State;
		}
		set{
			p2State = value;
		}
	}

	public static playerState P3State{
		get{
			return p3State;
		}
		set{
			p3State = value;
		}
	}

	public static playerState P4State{
		get{
			return p4State;
		}
		set{
			p4State = value;
		}
	}

	public static options GameOptions{
		get{
			return gameOptions;
		}
		set{
			gameOptions = value;
		}
	}

	public static int P1Score{
		get{
			return p1Score;
		}
		set{
			p1Score = value;
		}
	}

	public static int P2Score{
		get{
			return p2Score;
		}
		set{
			p2Score = value;
		}
	}

	public static int P3Score{
		get{
			return p3Score;
		}
		set{
			p3Score = value;
		}
	}

	public static int P4Score{
		get{
			return p4Score;
		}
		set{
			p4Score = value;
		}
	}

	public static int Winner{
		get{
			return winner;
		}
		set{
			winner = value;
		}
	}

	public static float Timer{
		get{
			return timer;
		}
		set{
			timer = value;
		}
	}

	public static float GameStartTimer{
		get{
			return gameStartTimer;
		}
		set{
			gameStartTimer = value;
		}
	}

	public static bool GameStarted{
		get{
			return gameStarted;
		}
		set{
			gameStarted = value;
		}
	}
}
