/*
 * Handles gun input for one player: the component reads the InControl device at index playerNum -
 * 1, and only when that many devices are connected. Pressing Action4 steps the four color flags
 * round blue, green, red, yellow and back to blue. Pressing RightTrigger instantiates the prefab
 * for the set flag one unit ahead of this transform, copies its rotation and adds a forward force
 * of 10000. The cycle block runs before the fire block, so pressing both in one frame fires the
 * newly selected color.
 */
using UnityEngine;
using InControl;

public class createBullet : MonoBehaviour {

	public GameObject blueBullet, greenBullet, redBullet, yellowBullet; //bullets by color
	public int playerNum; 
	private GameObject instancebullet; //newly instantiated bullet object

	/// <summary>
	/// Meant to have one flag true at a time; when several are true, the first of blue, green, red,
	/// yellow wins in both cycling and firing.
	/// </summary>
	public bool blue = false, green = false, red = false, yellow = false; //bools for cycling

	void Start() {
		//initialize to some bullet type (shouldn't see it unless there's a camera bug - these are held in the gun in initial state)
		instancebullet = blueBullet; 
	}

	void Update () 
	{
		//each player's controller holds one of these. 
		//listener acts on per-frame input from controller
		var controllerstate = InputManager.Devices.Count >= 1 ? InputManager.Devices [0] : null; //PLAYER 1

		//check which player it is, then whether or not their Y button on the controller has been pressed, and cycle as necessary
		if (playerNum == 1 && InputManager.Devices.Count >= 1) {
			// Each branch sets one flag and clears the other three, so after a press exactly one
			// is true. If no flag was true, nothing changes, since every branch needs a flag
			// already set. Example: with blue and red both set, a press leaves only green set.
			if (controllerstate.Action4.WasPressed) {
				if (blue) {
					green = true;
					blue = false;
					red = false;
					yellow = false;
				} else if (green) {
					red = true;
					blue = false;
					green = false;
					yellow = false;
				} else if (red) {
					yellow = true;
					blue = false;
					green = false;
					red = false;
				} else if (yellow) {
					blue = true;
					green = false;
					red = false;
					yellow = false;
				}
			}
		}

		// Players 2 to 4 repeat player 1's cycle on device indices 1 to 3; a player whose device
		// is missing gets no input at all.
		if (playerNum == 2 && InputManager.Devices.Count >= 2) {
			var controllerstate2 = InputManager.Devices [1]; //PLAYER 2
			if (controllerstate2.Action4.WasPressed) {
				if (blue) {
					green = true;
					blue = false;
					red = false;
					yellow = false;
				} else if (green) {
					red = true;
					blue = false;
					green = false;
					yellow = false;
				} else if (red) {
					yellow = true;
					blue = false;
					green = false;
					red = false;
				} else if (yellow) {
					blue = true;
					green = false;
					red = false;
					yellow = false;
				}
			}
		}

		if (playerNum == 3 && InputManager.Devices.Count >= 3) {
			var controllerstate3 = InputManager.Devices [2]; //PLAYER 3
			if (controllerstate3.Action4.WasPressed) {
				if (blue) {
					green = true;
					blue = false;
					red = false;
					yellow = false;
				} else if (green) {
					red = true;
					blue = false;
					green = false;
					yellow = false;
				} else if (red) {
					yellow = true;
					blue = false;
					green = false;
					red = false;
				} else if (yellow) {
					blue = true;
					green = false;
					red = false;
					yellow = false;
				}
			}
		}

		if (playerNum == 4 && InputManager.Devices.Count >= 4) {
			var controllerstate4 = InputManager.Devices [3]; //PLAYER 4
			if (controllerstate4.Action4.WasPressed) {
				if (blue) {
					green = true;
					blue = false;
					red = false;
					yellow = false;
				} else if (green) {
					red = true;
					blue = false;
					green = false;
					yellow = false;
				} else if (red) {
					yellow = true;
					blue = false;
					green = false;
					red = false;
				} else if (yellow) {
					blue = true;
					green = false;
					red = false;
					yellow = false;
				}
			}
		}

		//throw bullet by instantiating new bullet object of the currently loaded type, moving it in front of the gun and
		//propelling it forward with a Rigidbody force
		if (playerNum == 1 && InputManager.Devices.Count >= 1) {
			if ( controllerstate.RightTrigger.WasPressed ) {
				if (blue) {
					instancebullet = Instantiate (blueBullet);
				} else if (green) {
					instancebullet = Instantiate (greenBullet);
				} else if (red) {
					instancebullet = Instantiate (redBullet);
				} else if (yellow) {
					instancebullet = Instantiate (yellowBullet);
				}
				// The spawn is offset by exactly one world unit along forward. Rotation is copied
				// so that the bullet's own Start, which sets velocity along its forward axis,
				// sends it the same way as the force added here.
				instancebullet.transform.position = transform.position + transform.forward;
				instancebullet.transform.rotation = transform.rotation;
				instancebullet.GetComponent<Rigidbody> ().AddForce (transform.forward * 10000);
			}
		}

		// Same firing steps as player 1, with each player's device read again from its own index.
		if (playerNum == 2 && InputManager.Devices.Count >= 2) {
			var controllerstate2 = InputManager.Devices [1]; //PLAYER 2
			if (controllerstate2.RightTrigger.WasPressed ) {
				if (blue) {
					instancebullet = Instantiate (blueBullet);
				} else if (green) {
					instancebullet = Instantiate (greenBullet);
				} else if (red) {
					instancebullet = Instantiate (redBullet);
				} else if (yellow) {
					instancebullet = Instantiate (yellowBullet);
				}
				instancebullet.transform.position = transform.position + transform.forward; 
				instancebullet.transform.rotation = transform.rotation;
				instancebullet.GetComponent<Rigidbody> ().AddForce (transform.forward * 10000);
			}
		}

		if (playerNum == 3 && InputManager.Devices.Count >= 3) {
			var controllerstate3 = InputManager.Devices [2]; //PLAYER 3
			if (controllerstate3.RightTrigger.WasPressed ) {
				if (blue) {
					instancebullet = Instantiate (blueBullet);
				} else if (green) {
					instancebullet = Instantiate (greenBullet);
				} else if (red) {
					instancebullet = Instantiate (redBullet);
				} else if (yellow) {
					instancebullet = Instantiate (yellowBullet);
				}
				instancebullet.transform.position = transform.position + transform.forward;
				instancebullet.transform.rotation = transform.rotation;
				instancebullet.GetComponent<Rigidbody> ().AddForce (transform.forward * 10000);
			}
		}

		if (playerNum == 4 && InputManager.Devices.Count >= 4) {
			var controllerstate4 = InputManager.Devices [3]; //PLAYER 4
			if (controllerstate4.RightTrigger.WasPressed ) {
				if (blue) {
					instancebullet = Instantiate (blueBullet);
				} else if (green) {
					instancebullet = Instantiate (greenBullet);
				} else if (red) {
					instancebullet = Instantiate (redBullet);
				} else if (yellow) {
					instancebullet = Instantiate (yellowBullet);
				}
				instancebullet.transform.position = transform.position + transform.forward;
				instancebullet.transform.rotation = transform.rotation;
				instancebullet.GetComponent<Rigidbody> ().AddForce (transform.forward * 10000);
			}
		}
	}
}
