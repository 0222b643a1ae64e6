/*
 * Drives one split-screen revolver player. Start picks the player number, body material, camera
 * viewport and image effects. Update turns the right stick into look rotation and handles firing,
 * aiming, flipping, opening and loading the cylinder, and the sensitivity menu. FixedUpdate runs
 * the shared start countdown, stick movement, footsteps and the depth-of-field blend. Input comes
 * either from InControl devices indexed by playerNumber - 1 or from an XInput state read in Update
 * and reused in FixedUpdate. A hit from a bullet of the player's own color scores the shooter in
 * GameStatus, kills the player and, unless LastMan is set, starts Respawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XInputDotNetPure; // Required in C#
using InControl;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Every instance reads and writes the shared static GameStatus, and the player-numbered branches
/// cover players 1 to 4.
/// </summary>
public class FPSControl : MonoBehaviour
{
    #region Class Data

    #region Private Data

    /// <summary>
    /// Start maps only One, Two and Three to their own numbers; any other value becomes player 4.
    /// In XInput mode this value is also passed to GamePad.GetState.
    /// </summary>
    public XInputDotNetPure.PlayerIndex playerIndexNum;
    public int playerNumber;						//integer representing player number
    /// <summary>
    /// Only Update's XInput branch reads this; FixedUpdate reuses whatever Update last stored
    /// instead of polling again.
    /// </summary>
    private XInputDotNetPure.GamePadState state;	//current state of gamepad

    /// <summary>
    /// This also decides which bullets can eliminate the player: OnCollisionEnter only reacts to
    /// bullets whose bulletType equals this value.
    /// </summary>
    public bullet.bulletTypes playerColor;			//color of player
    public bool infiniteAmmo;						//is player color infinite ammo
    /// <summary>
    /// Set only in the InControl path, while the left bumper is held with the gun closed. It scales
    /// look by ADSAimMult and movement by ADSSpeedMult, and it blocks opening the gun.
    /// </summary>
    private bool ADS;								//is the player Aiming Down the Sights (ADS)

    /// <summary>
    /// Update overwrites both from the transforms each frame before adding stick input, so
    /// inspector edits do not persist while alive.
    /// </summary>
    public Vector3 rot;								//the local rotation of the player
    public Vector3 camRot;							//the local rotation of the camera
    private Rigidbody rigid;						//the player's rigidbody

    /// <summary>
    /// Can be pushed into the future by the ADS refire penalty, a misfire or leaving ADS, which
    /// adds to the rateOfFire wait checked before the next shot.
    /// </summary>
    private float lastFireTime;						//when the last shot was fired
    private float lastOpenCloseTime;				//when the gun was last opened or closed
    public bool gunOpen;							//is the gun open

    float timeOfLastRotate;							//keeps track of when one rotated the cylinder last to prevent rotating again too fast

    private Transform camTrans;						//camera transform

    public GameObject mainCam;						//camera
    public GameObject CameraMount;					//mount for camera
    public Transform firePoint;						//point at which bullets are shot out of the gun
    public GameObject muzzle;						//particle emitter at the end of the gun

    public Animator gripAnim;						//animator on the gun model
    public GameObject cylinderObj;					//gun cylinder object
    private cylinder cylinderS;						//cylinder script

    public GameObject bulletObj;					//bullet object

    public GameObject elimMessage;					//messageboard object for individual players

    public GameObject cosmeticHat;					//cosmetic respawn hat
    public GameObject rigidHat;						//rigidbody respawn hat

    public Material Red;							//red player material
    public Material Green;							//green player material
    public Material Yellow;							//yellow player material
    public Material Blue;							//blue player material
    private Renderer rend;							//object's renderer

    public GameObject bulletHUD;					//HUD for bullets
    public GameObject sensitivityMenu;				//HUD for the sensitivity settings menu
    public GameObject sensitivityCursor;			//cursor of the sensitivity settings menu

    bool sensitivityMenuOpen;						//is the sensitivity menu open

    float timeOfLastStep;							//keeps track of when one last stepped to prevent sound spamming

    [SerializeField]
    private AudioClip[] m_FootstepSounds;			// an array of footstep sounds that will be randomly selected from.

    private AudioSource m_AudioSource;				//the source of footstep sounds

    private bool flipping;							//if the gun is flipping
    private float timeOfLastFlip;					//keeps track of when the gun was last flipped
    #endregion

    #region Public Data
    public bool grounded = true;									//if grounded
    public inputTypes inputType = inputTypes.InControl;

    public bool alive = true;										//if alive

    //variables for easy mod

    public float ADSSpeedMult = 0.5f;
    public float ADSAimMult = 0.5f;
    public float ADSRefirePenalty = 0.5f;
    public float ADSCycleDelay = 0.5f;

    public float vertMult = 0.5f;
    public float vertMin = -30f;
    public float vertMax = 30f;
    public float horizMult = 0.5f;
    public float speed = 10f;
    public float lookSpeed = 5f;
    public float rateOfFire = 1f;
    public float openCloseCooldown = 1f;
    public float cylinderRotateCooldown = 0.5f;
    public float rotateDelay = 1f;
    public float DOFTransitionRate = 0.1f;
    /// <summary>
    /// The sensitivity menu keeps this between 1 and 10. It also places the menu cursor at x =
    /// sensitivity * 0.1 - 0.55, so 5 gives -0.05 and 10 gives 0.45.
    /// </summary>
    public float sensitivity = 5f;
    public float footstepCycleTime = 0.8f;

    /// <summary>
    /// Indexed with cylinderS.chamber - 1, so chamber numbers are 1-based, and every element must
    /// carry a chamber component with a casing.
    /// </summary>
    public GameObject[] chamberArray;								//references to the chambers of the cylinder in order

    /// <summary>
    /// How long a flip blocks firing and aiming after the right stick is clicked; it is not shown
    /// in the inspector.
    /// </summary>
    private float flipCooldown = 0.7f;
    #endregion

    #endregion
    #region Method Data

    public enum inputTypes
    {
        XInput,
        InControl
    }

    #region Unity Calls

    //make sure no super dumb shtufs happen
    void Start()
    {
        // Outside the tutorial, a player starts dead until the countdown in FixedUpdate brings
        // them alive.
        if (!GameStatus.GameStarted && Application.loadedLevelName != "tutorial")
        {
            alive = false;
        }
        //set the player number
        if (playerIndexNum == PlayerIndex.One)
        {
            playerNumber = 1;
        }
        else if (playerIndexNum == PlayerIndex.Two)
        {
            playerNumber = 2;
        }
        else if (playerIndexNum == PlayerIndex.Three)
        {
            playerNumber = 3;
        }
        else
        {
            playerNumber = 4;
        }

        //set the player color
        rend = gameObject.GetComponent<Renderer>();
        // Any color other than Red, Green or Yellow, including None, gets the Blue material.
        if (playerColor == bullet.bulletTypes.Red)
        {
            rend.material = Red;
        }
        else if (playerColor == bullet.bulletTypes.Green)
        {
            rend.material = Green;
        }
        else if (playerColor == bullet.bulletTypes.Yellow)
        {
            rend.material = Yellow;
        }
        else
        {
            rend.material = Blue;
        }

        camTrans = transform.Find("Camera");
        rigid = GetComponent<Rigidbody>();
        cylinderS = cylinderObj.GetComponent<cylinder>();
        //setup split screen
        if (GameStatus.NumPlayers <= 1)
        {
            mainCam.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
        }
        else if (GameStatus.NumPlayers == 2)
        {
            // Two players split the screen horizontally. Player 1 gets y = 0 (bottom half) and
            // player 2 gets y = 0.5 (top half), because viewport y runs upward from the bottom.
            mainCam.GetComponent<Camera>().rect = new Rect(0, 0.5f * playerNumber - 0.5f, 1, 0.5f);
        }
        else
        {
            // Three or more players use quadrants: 1 bottom-left, 2 top-left, 3 bottom-right, 4
            // top-right. With three players, no camera set here covers the top-right quadrant.
            if (playerNumber == 1)
            {
                mainCam.GetComponent<Camera>().rect = new Rect(0, 0, 0.5f, 0.5f);
            }
            if (playerNumber == 2)
            {
                mainCam.GetComponent<Camera>().rect = new Rect(0, 0.5f, 0.5f, 0.5f);
            }
            if (playerNumber == 3)
            {
                mainCam.GetComponent<Camera>().rect = new Rect(0.5f, 0, 0.5f, 0.5f);
            }
            if (playerNumber == 4)
            {
                mainCam.GetComponent<Camera>().rect = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }

        //camera effects chosen in the options menu
        mainCam.GetComponent<Bloom>().enabled = GameStatus.GameOptions.bloom;
        mainCam.GetComponent<Antialiasing>().enabled = GameStatus.GameOptions.AA;
        mainCam.GetComponent<UnityStandardAssets.CinematicEffects.AmbientOcclusion>().enabled = GameStatus.GameOptions.SSAO;
        mainCam.GetComponent<DepthOfField>().enabled = GameStatus.GameOptions.DoF;

        //place the sensitivity cursor for the current sensitivity
        Vector3 temp = sensitivityCursor.transform.localPosition;
        temp.x = sensitivity * 0.1f - 0.55f;
        sensitivityCursor.transform.localPosition = temp;
    }

    void Update()
    {
        // A dead player gets no HUD update, look or controls; only the countdown and
        // OnCollisionEnter change this flag.
        if (alive)
        {
            //set the hud for what bullet type the player has
            if (chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType != bullet.bulletTypes.None)
            {
                // The HUD color tracks the bullet in the current chamber. An empty chamber shows
                // black, and a type outside the four colors leaves the previous color in place.
                if (chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType == bullet.bulletTypes.Blue)
                {
                    HeadsUpDisplay.S.PlayerColor(playerNumber, Color.blue);
                }
                else if (chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType == bullet.bulletTypes.Red)
                {
                    HeadsUpDisplay.S.PlayerColor(playerNumber, Color.red);
                }
                else if (chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType == bullet.bulletTypes.Green)
                {
                    HeadsUpDisplay.S.PlayerColor(playerNumber, Color.green);
                }
                else if (chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType == bullet.bulletTypes.Yellow)
                {
                    HeadsUpDisplay.S.PlayerColor(playerNumber, Color.yellow);
                }
            }
            else
            {
                HeadsUpDisplay.S.PlayerColor(playerNumber, Color.black);
            }


            rot = transform.localRotation.eulerAngles;
            camRot = camTrans.localRotation.eulerAngles;

            // eulerAngles returns 0 to 360, so a camera tilted up 10 degrees reads 350. Mapping
            // that to -10 lets the clamp to vertMin..vertMax work on both sides of level.
            if (camRot.x > 180)
            {
                camRot.x -= 360;
            }

            float thumbX = 0;			//left/right input of right thumbstick
            float thumbY = 0;			//up/down input of right thumbstick

            if (inputType == inputTypes.InControl)
            {
                // InputManager must hold at least playerNumber devices, or this index throws.
                InputDevice device = InputManager.Devices[playerNumber - 1];

                // Scaling by deltaTime makes the turn rate per second. For example, full stick,
                // lookSpeed 5, sensitivity 5 and a 0.02 s frame give 1 * 5 * 2.5 * 0.02 * 25 =
                // 6.25; horizMult 0.5 then turns 3.125 degrees.
                thumbX = device.RightStickX.Value * lookSpeed * (sensitivity * 0.5f) * Time.deltaTime * 25;
                thumbY = device.RightStickY.Value * lookSpeed * (sensitivity * 0.5f) * Time.deltaTime * 25;
            }
            else
            {
                state = GamePad.GetState(playerIndexNum);

                //input for camera rotation
                if (state.IsConnected)
                {
                    // XInput look values are not multiplied by deltaTime or sensitivity.
                    thumbX = state.ThumbSticks.Right.X * lookSpeed;
                    thumbY = state.ThumbSticks.Right.Y * lookSpeed;
                }
                else
                {
                }
            }
            if (ADS)
            {
                thumbX *= ADSAimMult;
                thumbY *= ADSAimMult;
            }
            //change camera rotation
            camRot.x -= thumbY * vertMult;
            camRot.x = Mathf.Clamp(camRot.x, vertMin, vertMax);

            // Yaw turns the whole body, so movement direction follows it; pitch only tilts the
            // camera.
            rot.y += thumbX * horizMult;
            transform.localRotation = Quaternion.Euler(rot);
            camTrans.localRotation = Quaternion.Euler(camRot);

            if (inputType == inputTypes.InControl)
            {
                InputDevice device = InputManager.Devices[playerNumber - 1];

                // During a flip, firing, closing by the fire press and ADS changes are all
                // skipped, so ADS keeps whatever state it had.
                if (!flipping)
                {
                    //fire bullet
                    if (Input.GetMouseButtonDown(0) || device.RightBumper.WasPressed) //OR Right Trigger Pressed
                    {
                        // Time.time must pass lastFireTime + rateOfFire. With the default 1 s, a
                        // misfire at t = 10 sets lastFireTime to 10.5, so the next try must come
                        // after 11.5.
                        if (Time.time > lastFireTime + rateOfFire && !gunOpen)
                        {
                            if(chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType != bullet.bulletTypes.None){
                                GameObject bulletTemp = Instantiate(bulletObj);

                                bulletTemp.transform.position = firePoint.position;
                                bulletTemp.transform.rotation = firePoint.rotation;
                                // The owner lets OnCollisionEnter credit the shooter and show the
                                // elimination on the shooter's message board.
                                bulletTemp.GetComponent<bullet>().owner = gameObject;
                                bulletTemp.GetComponent<bullet>().bulletType = chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType;

                                muzzle.GetComponent<muzzle>().Fire(chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType);
                                gripAnim.SetTrigger("Fire");
                                if (!infiniteAmmo)
                                {
                                    chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().Empty();
                                }
                                cylinderS.rotate(2.5f);
                                lastFireTime = Time.time;
                                if (ADS)
                                {
                                    lastFireTime += ADSRefirePenalty;
                                }
                            } else {
                                gripAnim.SetTrigger("Misfire");
                                cylinderS.rotate(3.5f);
                                lastFireTime = Time.time + 0.5f;
                            }
                        }
                        // This runs after the fire check in the same press. A press that closes
                        // the gun therefore cannot also fire, since firing needed the gun closed.
                        // Closing resets lastFireTime, so the first shot waits a full rateOfFire.
                        if (Time.time > lastOpenCloseTime + openCloseCooldown && !ADS && gunOpen)
                        {

                            gripAnim.SetBool("Open", false);

                            gunOpen = false;
                            gripAnim.gameObject.GetComponent<AudioSource>().Play();
                            lastFireTime = Time.time;
                            lastOpenCloseTime = Time.time;
                            HeadsUpDisplay.S.GunOpen(playerNumber, false);
                        }
                    }

                    // The bumper must be held, and ADS cannot start while the gun is open.
                    // Releasing it delays the next shot by ADSCycleDelay plus rateOfFire.
                    if (device.LeftBumper.IsPressed && !gunOpen)
                    {
                        if (!ADS)
                        {
                            gripAnim.SetBool("ADS", true);
                            ADS = true;
                        }
                    }
                    else
                    {
                        if (ADS)
                        {
                            gripAnim.SetBool("ADS", false);
                            ADS = false;
                            lastFireTime = Time.time + ADSCycleDelay;
                        }
                    }
                }

                // A flip can start at any time, even while open or aiming, and pressing again
                // restarts the flipCooldown window.
                if (device.RightStickButton.WasPressed)
                {
                    gripAnim.SetTrigger("Flip");
                    flipping = true;
                    timeOfLastFlip = Time.time;
                }
                if (flipping && Time.time > timeOfLastFlip + flipCooldown)
                {
                    flipping = false;
                }

                // D-pad checks read held state, so holding right rotates again every
                // cylinderRotateCooldown.
                if (gunOpen && Time.time > timeOfLastRotate + cylinderRotateCooldown)
                {
                    //rotates cylinder
                    if (device.DPadRight.IsPressed)
                    {
                        cylinderS.rotate(5);
                        timeOfLastRotate = Time.time;
                    }
                    else if (device.DPadLeft.IsPressed)
                    {
                        cylinderS.rotateBack(5);
                        timeOfLastRotate = Time.time;
                    }

                    // The repeated cooldown test means a frame that just rotated with the D-pad
                    // cannot also load.
                    if (device.Action2.IsPressed && Time.time > timeOfLastRotate + cylinderRotateCooldown)
                    { //loads red bullets
                        // Loads the chamber before the current one, wrapping 1 to 5. Chamber 1
                        // gives temp 0, which becomes 5, index 4; chamber 3 gives temp 2, index 1.
                        // rotateBack then turns the cylinder, and the timer spaces out the next
                        // load.
                        int temp = cylinderS.chamber - 1;
                        if (temp < 1)
                        {
                            temp = 5;
                        }
                        if (temp > 5)
                        {
                            temp = 1;
                        }
                        chamberArray[temp - 1].GetComponent<chamber>().LoadRed();
                        cylinderS.rotateBack(5);
                        timeOfLastRotate = Time.time;
                    }
                    else if (device.Action1.IsPressed && Time.time > timeOfLastRotate + cylinderRotateCooldown)
                    { //loads green
						// Same previous-chamber wrap as the red case.
						int temp = cylinderS.chamber - 1;
						if (temp < 1)
						{
							temp = 5;
						}
						if (temp > 5)
						{
							temp = 1;
						}
						chamberArray[temp - 1].GetComponent<chamber>().LoadGreen();
                        cylinderS.rotateBack(5);
                        timeOfLastRotate = Time.time;
                    }
                    else if (device.Action4.IsPressed && Time.time > timeOfLastRotate + cylinderRotateCooldown)
                    { //loads yellow
						int temp = cylinderS.chamber - 1;
						if (temp < 1)
						{
							temp = 5;
						}
						if (temp > 5)
						{
							temp = 1;
						}
						chamberArray[temp - 1].GetComponent<chamber>().LoadYellow();
                        cylinderS.rotateBack(5);
                        timeOfLastRotate = Time.time;
                    }
                    else if (device.Action3.IsPressed && Time.time > timeOfLastRotate + cylinderRotateCooldown)
                    { //loads blue
						// Action3 also opens the gun further down. That open comes after this
						// block, so the opening press does not load, and the next load waits on
						// the timer restarted at opening.
						int temp = cylinderS.chamber - 1;
						if (temp < 1)
						{
							temp = 5;
						}
						if (temp > 5)
						{
							temp = 1;
						}
						chamberArray[temp - 1].GetComponent<chamber>().LoadBlue();
                        cylinderS.rotateBack(5);
                        timeOfLastRotate = Time.time;
                    }
                }

                //open and close cylinder
                if (Input.GetMouseButtonDown(1) || device.Action3.WasPressed)
                {
                    // This only opens the gun; closing goes through the fire press. Opening is
                    // refused during ADS or within openCloseCooldown of the last open or close.
                    if (Time.time > lastOpenCloseTime + openCloseCooldown && !ADS)
                    {
                        if (!gunOpen)
                        {
                            gripAnim.SetBool("Open", true);
                            gunOpen = true;
                            lastOpenCloseTime = Time.time;
                            // Restarting the rotate timer stops the same Action3 press, if still
                            // held, from loading blue at once.
                            timeOfLastRotate = Time.time;
                            HeadsUpDisplay.S.GunOpen(playerNumber, true);
                            // Ejects every chamber whose casing is still active, passing the
                            // player's current velocity to Pop.
                            foreach (GameObject t in chamberArray)
                            {
                                if (t.GetComponent<chamber>().casing.activeInHierarchy)
                                {
                                    t.GetComponent<chamber>().Pop(gameObject.GetComponent<Rigidbody>().velocity);
                                }
                            }
                        }
                    }
                }
                //open sensitivity menu
                if (device.MenuWasPressed)
                {
                    if (!sensitivityMenuOpen)
                    {
                        sensitivityMenuOpen = true;
                        sensitivityMenu.SetActive(true);
                    }
                    else
                    {
                        sensitivityMenuOpen = false;
                        sensitivityMenu.SetActive(false);
                    }
                }

                // While the menu is open, D-pad left and right change sensitivity by one step
                // within 1..10. The same presses also reach the cylinder rotation above if the gun
                // is open.
                if (sensitivityMenuOpen)
                {
                    //adjusts sensitivity setting
                    if (device.DPadLeft.WasPressed)
                    {
                        if (sensitivity > 1)
                        {
                            sensitivity--;
                            Vector3 temp = sensitivityCursor.transform.localPosition;
                            temp.x = sensitivity * 0.1f - 0.55f;
                            sensitivityCursor.transform.localPosition = temp;
                        }

                    }
                    if (device.DPadRight.WasPressed)
                    {
                        if (sensitivity < 10)
                        {
                            sensitivity++;
                            Vector3 temp = sensitivityCursor.transform.localPosition;
                            temp.x = sensitivity * 0.1f - 0.55f;
                            sensitivityCursor.transform.localPosition = temp;
                        }
                    }
                }
			}
			else
			{
				//fire bullet
				if (Input.GetMouseButtonDown (0) || (state.IsConnected && (state.Triggers.Right > 0.8)))
				{
					// In the XInput path the right trigger is read as a level past 0.8, not a
					// press, so holding it fires again whenever the rate check passes.
					if (Time.time > lastFireTime + rateOfFire && !gunOpen)
					{
						if(chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType != bullet.bulletTypes.None){
							GameObject bulletTemp = Instantiate(bulletObj);

							bulletTemp.transform.position = firePoint.position;
							bulletTemp.transform.rotation = firePoint.rotation;
							bulletTemp.GetComponent<bullet>().owner = gameObject;
							bulletTemp.GetComponent<bullet>().bulletType = chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType;

							muzzle.GetComponent<muzzle>().Fire(chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().bulletType);
							gripAnim.SetTrigger("Fire");
							if(!infiniteAmmo){
								chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().Empty();
							}
							cylinderS.rotate(2.5f);
							lastFireTime = Time.time;
						}
						else
						{
							// Here a misfire plays no animation and waits only rateOfFire - 0.1
							// before the next try.
							cylinderS.rotate(3.5f);
							lastFireTime = Time.time - 0.1f;
						}
					}
				}

				//open and close cylinder
				if (Input.GetMouseButtonDown (1) || (state.IsConnected && state.DPad.Down == ButtonState.Pressed))
				{
					// D-pad down toggles the gun both ways here and ignores ADS, which the XInput
					// path never sets.
					if (Time.time > lastOpenCloseTime + openCloseCooldown)
					{
						if(gunOpen){
							gripAnim.SetBool ("Open", false);
							gunOpen = false;
							lastFireTime = Time.time;
							lastOpenCloseTime = Time.time;
						}
						else{
							gripAnim.SetBool ("Open", true);
							gunOpen = true;
							lastOpenCloseTime = Time.time;
						}
					}
				}
				// Loads in this path fill the current chamber rather than the previous one. They
				// neither rotate nor restart the rotate timer, so a held button reloads every
				// frame.
				if (state.IsConnected && gunOpen && Time.time > timeOfLastRotate + cylinderRotateCooldown)
				{
					//rotates cylinder
					if (state.DPad.Right == ButtonState.Pressed)
					{
						cylinderS.rotate (5);
						timeOfLastRotate = Time.time;
					}
					else if (state.DPad.Left == ButtonState.Pressed)
					{
						cylinderS.rotateBack (5);
						timeOfLastRotate = Time.time;
					}

					if (state.Buttons.X == ButtonState.Pressed)
					{ //loads red bullets
						chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().LoadRed();
					}
					else if (state.Buttons.Y == ButtonState.Pressed)
					{ //loads green
						chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().LoadGreen();
					}
					else if (state.Buttons.A == ButtonState.Pressed)
					{ //loads yellow
						chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().LoadYellow();
					}
					else if (state.Buttons.B == ButtonState.Pressed)
					{ //loads blue
						chamberArray[cylinderS.chamber - 1].GetComponent<chamber>().LoadBlue();
					}
				}
            }
        }
    }

    void FixedUpdate()
    {
        // Once the timer is at or below zero, this component is destroyed. Unity defers
        // destruction, so the rest of this step still runs.
        if (GameStatus.Timer <= 0)
        {
            GetComponent<FPSControl>().elimMessage.GetComponent<messageBoard>().displayMessage("GAME OVER!", 3f);
            Destroy(this);
        }
        if (!GameStatus.GameStarted && Application.loadedLevelName != "tutorial")
        {
            if (GameStatus.GameStartTimer > 0)
            {
                // Every player's FixedUpdate decrements the same static timer, so dividing by
                // NumPlayers keeps the total drop at one fixedDeltaTime per step. For example, 4
                // players at 0.02 s each subtract 0.005. With NumPlayers 0, the float division
                // gives infinity and the clamp below sets 0.
                GameStatus.GameStartTimer -= Time.fixedDeltaTime / GameStatus.NumPlayers;
                if (GameStatus.GameStartTimer < 0)
                {
                    GameStatus.GameStartTimer = 0;
                }
                // The shown value is floored, so 2.7 seconds left displays 2; the 0.1 s message is
                // redrawn every step.
                int temp = Mathf.FloorToInt(GameStatus.GameStartTimer);
                string tempS = string.Format("{0}", temp);
                GetComponent<FPSControl>().elimMessage.GetComponent<messageBoard>().displayMessage(tempS, 0.1f);
            }
            else
            {
                //the game starts a step after this player comes alive, so every player sees the countdown end
                GameStatus.GameStarted = alive;
                alive = true;
            }
        }
        if (alive)
        {
            float thumbX = 0;			//left/right input of left thumbstick
            float thumbY = 0;			//up/down input of left thumbstick

            if (inputType == inputTypes.InControl)
            {
                InputDevice device = InputManager.Devices[playerNumber - 1];

                thumbX = device.LeftStickX;
                thumbY = device.LeftStickY;
            }
            else
            {
                //input for player movement
                if (state.IsConnected)
                {
                    thumbX = state.ThumbSticks.Left.X;
                    thumbY = state.ThumbSticks.Left.Y;
                }
                else
                {
                }
            }
            //slower movement when ADS
            if (ADS)
            {
                thumbX *= ADSSpeedMult;
                thumbY *= ADSSpeedMult;
            }
            //movement forward, sideways in global space
            Vector3 tempVel = Vector3.zero;
            // Direction comes from the body's facing, scaled by speed; full forward at speed 10
            // while in ADS gives 5 with the default multiplier. The existing vertical velocity is
            // kept so falling is not overwritten.
            tempVel += transform.forward * thumbY;
            tempVel += transform.right * thumbX;
            tempVel *= speed;
            tempVel.y = rigid.velocity.y;

            rigid.velocity = tempVel;
            //play the footstep sound
            if (Mathf.Abs(thumbX) > 0 || Mathf.Abs(thumbY) > 0)
            {
                CameraMount.GetComponent<Animator>().SetBool("walking", true);
                if(Time.time > timeOfLastStep + footstepCycleTime){
                    PlayFootStepAudio();
                    timeOfLastStep = Time.time;
                }
            }else{
                CameraMount.GetComponent<Animator>().SetBool("walking", false);
                // Resetting while idle means the first footstep plays only after a full
                // footstepCycleTime of walking.
                timeOfLastStep = Time.time;
            }
            //camera effects
            if (!gunOpen && mainCam.GetComponent<DepthOfField>().focalSize < 2)
            {
                // focalSize moves by DOFTransitionRate each physics step, toward 2 when closed and
                // toward 0 when open; at 0.1 a full change takes 20 steps.
                mainCam.GetComponent<DepthOfField>().focalSize += DOFTransitionRate;
                if (mainCam.GetComponent<DepthOfField>().focalSize > 2)
                {
                    mainCam.GetComponent<DepthOfField>().focalSize = 2;
                }
            }
            else if (gunOpen && mainCam.GetComponent<DepthOfField>().focalSize > 0)
            {
                mainCam.GetComponent<DepthOfField>().focalSize -= DOFTransitionRate;
                if (mainCam.GetComponent<DepthOfField>().focalSize < 0)
                {
                    mainCam.GetComponent<DepthOfField>().focalSize = 0;
                }
            }

        }
    }
    void OnCollisionEnter(Collision other)
    {
        // Only bullet-tagged collisions on a living player count, and bullets of another color are
        // ignored.
        if (other.gameObject.tag == "bullet" && alive)
        {
            bullet tempBullet = other.gameObject.GetComponent<bullet>();

            if (tempBullet.bulletType == playerColor)
            {
                // In LastMan mode a hit eliminates without scoring and without respawn.
                if (!GameStatus.LastMan)
                {
                    if (tempBullet.owner.GetComponent<FPSControl>().playerNumber == 1)
                    {
                        // The leader is checked before points are added. The shooter earns 150 if
                        // this victim held the strict lead, otherwise 100; a tie at the top
                        // returns 0 and gives no bonus.
                        if (playerNumber == checkLeader())
                        { //if the victim was in the lead
                            GameStatus.P1Score += 50;
                        }
                        GameStatus.P1Score += 100;
                    }
                    if (tempBullet.owner.GetComponent<FPSControl>().playerNumber == 2)
                    {
                        if (playerNumber == checkLeader())
                        {
                            GameStatus.P2Score += 50;
                        }
                        GameStatus.P2Score += 100;
                    }
                    if (tempBullet.owner.GetComponent<FPSControl>().playerNumber == 3)
                    {
                        if (playerNumber == checkLeader())
                        {
                            GameStatus.P3Score += 50;
                        }
                        GameStatus.P3Score += 100;
                    }
                    if (tempBullet.owner.GetComponent<FPSControl>().playerNumber == 4)
                    {
                        if (playerNumber == checkLeader())
                        {
                            GameStatus.P4Score += 50;
                        }
                        GameStatus.P4Score += 100;
                    }
                }

                // Dropping the constraints lets the body fall over; Respawn freezes rotation
                // again.
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                // A whole struct is assigned because the GameStatus state properties return
                // copies.
                GameStatus.playerState temp;
                temp.active = true;
                temp.alive = false;
                if (playerNumber == 1)
                {
                    GameStatus.P1State = temp;
                }
                else if (playerNumber == 2)
                {
                    GameStatus.P2State = temp;
                }
                else if (playerNumber == 3)
                {
                    GameStatus.P3State = temp;
                }
                else if (playerNumber == 4)
                {
                    GameStatus.P4State = temp;
                }
                mainCam.GetComponent<VignetteAndChromaticAberration>().intensity = 5;
                string tempString = playerColor.ToString() + " Player Eliminated!";
                // The text goes to the shooter's own message board, for example "Red Player
                // Eliminated!".
                tempBullet.owner.GetComponent<FPSControl>().elimMessage.GetComponent<messageBoard>().displayMessage(tempString, 2f);
                HeadsUpDisplay.S.UpdatePlayerStatus();
                HeadsUpDisplay.S.Skull(playerNumber);
                if (!GameStatus.LastMan)
                {
                    StartCoroutine("Respawn");
                }
                cosmeticHat.SetActive(false);
                rigidHat.SetActive(true);

                alive = false;
            }
        }
    }

    /// <summary>
    /// Returns the player whose score is strictly above all three others. It returns 0 for any tie
    /// at the top, including all zeros at the start.
    /// </summary>
    public int checkLeader()
    {
        if (GameStatus.P1Score > GameStatus.P2Score && GameStatus.P1Score > GameStatus.P3Score && GameStatus.P1Score > GameStatus.P4Score)
        {
            return 1;
        }
        if (GameStatus.P2Score > GameStatus.P1Score && GameStatus.P2Score > GameStatus.P3Score && GameStatus.P2Score > GameStatus.P4Score)
        {
            return 2;
        }
        if (GameStatus.P3Score > GameStatus.P1Score && GameStatus.P3Score > GameStatus.P2Score && GameStatus.P3Score > GameStatus.P4Score)
        {
            return 3;
        }
        if (GameStatus.P4Score > GameStatus.P1Score && GameStatus.P4Score > GameStatus.P2Score && GameStatus.P4Score > GameStatus.P3Score)
        {
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// Plays the AudioSource on this object only when grounded is true.
    /// </summary>
    private void PlayFootStepAudio()
    {
        if (!grounded)
        {
            return;
        }
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Runs only after a non-LastMan elimination. After five seconds it clears the vignette,
    /// restores the rotation freeze, marks the player alive in GameStatus, calls SpawnPlayer with
    /// the player number as both arguments, refreshes the HUD and destroys this player object.
    /// </summary>
    IEnumerator Respawn()
    {
        yield return new WaitForSeconds(5);
        mainCam.GetComponent<VignetteAndChromaticAberration>().intensity = 0;
        gameObject.SetActive(true);
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        GameStatus.playerState aliveState;
        aliveState.active = true;
        aliveState.alive = true;
        if (playerNumber == 1)
        {
            GameStatus.P1State = aliveState;
        }
        if (playerNumber == 2)
        {
            GameStatus.P2State = aliveState;
        }
        if (playerNumber == 3)
        {
            GameStatus.P3State = aliveState;
        }
        if (playerNumber == 4)
        {
            GameStatus.P4State = aliveState;
        }
        playerSpawner.S.SpawnPlayer(playerNumber, playerNumber);
        HeadsUpDisplay.S.GunOpen(playerNumber, false);
        HeadsUpDisplay.S.UpdatePlayerStatus();
        Destroy(gameObject);
    }
    #endregion


    #endregion
}
