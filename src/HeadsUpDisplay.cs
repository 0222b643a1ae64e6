/*
 * Drives the shared split-screen overlay from the static GameStatus values. Update counts the
 * round clock down and writes scores and an m:ss time into every panel. Once the clock reaches
 * zero, FixedUpdate asks checkWin for a result and hands it to the level controller.
 * UpdatePlayerStatus lays out reticles, reload signs, timers and score texts for one, two or more
 * views. Other scripts reach the instance through S and call GunOpen, PlayerColor and Skull with
 * 1-based player numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadsUpDisplay : MonoBehaviour
{
    public static HeadsUpDisplay S;

    public GameObject skullPrefab;
    /// <summary>
    /// Indexed by player number minus one; UpdatePlayerStatus touches entries 0 to 3
    /// unconditionally, so reticles and reloadIndicators need at least four elements.
    /// </summary>
    public GameObject[] reticles;
    public GameObject[] texts;
    public GameObject[] reloadIndicators;
    public GameObject[] timers;
    /// <summary>
    /// Reload state per player, index player minus one; true shows the reload sign in place of the
    /// reticle.
    /// </summary>
    private bool[] gunOpen = new bool[4];

    void Awake()
    {
        S = this;
    }

    void Start()
    {
        // Parks all four score texts and timers at (width, height) of this rect;
        // UpdatePlayerStatus then moves only those for players in play, so the rest stay here.
        Rect rect = GetComponent<RectTransform>().rect;

        if (texts.Length == 4)
        {
            texts[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(rect.width, rect.height);
            texts[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(rect.width, rect.height);
            texts[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(rect.width, rect.height);
            texts[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(rect.width, rect.height);
        }

        if (timers.Length == 4)
        {
            timers[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(rect.width, rect.height);
            timers[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(rect.width, rect.height);
            timers[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(rect.width, rect.height);
            timers[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(rect.width, rect.height);
        }

        UpdatePlayerStatus();
    }

    void Update()
    {
        // The clock only runs after the game has started and never in the tutorial scene; the
        // clamp below stops it from going below zero.
        if (GameStatus.Timer > 0 && Application.loadedLevelName != "tutorial" && GameStatus.GameStarted)
        {
            GameStatus.Timer -= Time.deltaTime;
        }
        if (GameStatus.Timer <= 0)
        {
            GameStatus.Timer = 0;
        }

        if (texts.Length == 4)
        {
            texts[0].GetComponent<Text>().text = GameStatus.P1Score.ToString();
            texts[1].GetComponent<Text>().text = GameStatus.P2Score.ToString();
            texts[2].GetComponent<Text>().text = GameStatus.P3Score.ToString();
            texts[3].GetComponent<Text>().text = GameStatus.P4Score.ToString();
        }

        if (timers.Length == 4)
        {
            // Example: Timer 125.7 gives minutes 2 and seconds floor(125.7 - 120) = 5, shown as
            // 2:05 in every panel.
            int minutes = Mathf.FloorToInt((GameStatus.Timer) / 60f);
            int seconds = Mathf.FloorToInt((GameStatus.Timer) - (minutes * 60));
            string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);

            timers[0].GetComponent<Text>().text = niceTime;
            timers[1].GetComponent<Text>().text = niceTime;
            timers[2].GetComponent<Text>().text = niceTime;
            timers[3].GetComponent<Text>().text = niceTime;
        }
    }

    void FixedUpdate()
    {
        if (GameStatus.Timer <= 0)
        {
            // Outcome 5 is checkWin's no-winner value; any other value is the winning player
            // number, and either one is stored in GameStatus.Winner before the game ends.
            int outcome = checkWin();
            if (outcome != 5)
            {
                Debug.Log("Player " + outcome + " Wins!");
                GameStatus.Winner = outcome;
                GameObject.Find("Directional Light").GetComponent<levelController>().gameEnd();
            }

            else 
            {
                Debug.Log("Tie!");
                GameStatus.Winner = outcome;
                GameObject.Find("Directional Light").GetComponent<levelController>().gameEnd();
            }
        }
    }

    public int checkWin()
    {
        int count = 0;

        // Last-man mode: a lone survivor wins, while no survivor or two or more alive players give
        // 5; survivors are checked in player order.
        if (GameStatus.LastMan)
        {
            if (GameStatus.P1State.alive) { count++; }
            if (GameStatus.P2State.alive) { count++; }
            if (GameStatus.P3State.alive) { count++; }
            if (GameStatus.P4State.alive) { count++; }

            // Winner is last player alive
            if (count == 1)
            {
                if (GameStatus.P1State.alive) return 1;
                else if (GameStatus.P2State.alive) return 2;
                else if (GameStatus.P3State.alive) return 3;
                else return 4;
            }

            // Or else Stalemate!
            else return 5;
        }
        else
        {
            // Score mode needs a strictly highest score: scores 3, 5, 5, 1 match no line and fall
            // through to 5; all four scores are compared even with fewer players.
            if (GameStatus.P1Score > GameStatus.P2Score && GameStatus.P1Score > GameStatus.P3Score && GameStatus.P1Score > GameStatus.P4Score) { return 1; }
            if (GameStatus.P2Score > GameStatus.P1Score && GameStatus.P2Score > GameStatus.P3Score && GameStatus.P2Score > GameStatus.P4Score) { return 2; }
            if (GameStatus.P3Score > GameStatus.P1Score && GameStatus.P3Score > GameStatus.P2Score && GameStatus.P3Score > GameStatus.P4Score) { return 3; }
            if (GameStatus.P4Score > GameStatus.P1Score && GameStatus.P4Score > GameStatus.P2Score && GameStatus.P4Score > GameStatus.P3Score) { return 4; }
            return 5;
        }
        
    }

    public void UpdatePlayerStatus()
    {
        Rect rect = GetComponent<RectTransform>().rect;
        float w = rect.width;
        float h = rect.height;

        // Positioning reloaders & texts for different # of players
        if (GameStatus.NumPlayers <= 1)
        {
            // One player uses the whole screen: the reticle is centred, the reload sign sits a
            // quarter-width to its left, the timer is near the bottom-left corner and the score
            // near the top-left.
            reticles[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            reloadIndicators[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.25f, 0);
            if (timers.Length == 4) 
            {
                timers[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.45f, -h * 0.45f);
            }

            // Score texts are placed only outside last-man mode, so in that mode they keep the
            // position set in Start.
            if ( !GameStatus.LastMan && texts.Length == 4)
            {
                texts[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.45f, h * 0.45f);
            }
        }
        else if (GameStatus.NumPlayers == 2)
        {
            // Two players split the screen top and bottom: player 1 takes the lower half (negative
            // y) and player 2 the upper half, and each timer and text sits at the corners of its
            // own half.
            reticles[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -h * 0.25f);
            reticles[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, h * 0.25f);
            reloadIndicators[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.25f, -h * 0.25f);
            reloadIndicators[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.25f, h * 0.25f);
            if (timers.Length == 4) 
            {
                timers[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.45f, -h * 0.45f);
                timers[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.45f, h * 0.05f);
            }
            if ( !GameStatus.LastMan && texts.Length == 4)
            {
                texts[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.45f, -h * 0.05f);
                texts[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.45f, h * 0.45f);
            }
        }
        else
        {
            // Three or four players use quadrants: 1 bottom-left, 2 top-left, 3 bottom-right, 4
            // top-right, with reload signs an eighth of the width left of each reticle; with three
            // players the fourth timer and score text stay where Start put them and the fourth
            // reticle and reload sign are hidden below.
            reticles[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.25f, -h * 0.25f);
            reticles[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.25f, h * 0.25f);
            reticles[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(w * 0.25f, -h * 0.25f);
            reticles[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(w * 0.25f, h * 0.25f);
            reloadIndicators[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.375f, -h * 0.25f);
            reloadIndicators[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.375f, h * 0.25f);
            reloadIndicators[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(w * 0.125f, -h * 0.25f);
            reloadIndicators[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(w * 0.125f, h * 0.25f);
            if (timers.Length == 4) 
            {
                timers[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.45f, -h * 0.45f);
                timers[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.45f, h * 0.05f);
                timers[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(w * 0.05f, -h * 0.45f);
                if (GameStatus.NumPlayers >= 4)
                {
                    timers[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(w * 0.05f, h * 0.05f);
                }
            }
            if ( !GameStatus.LastMan && texts.Length == 4)
            {
                texts[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.45f, -h * 0.05f);
                texts[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-w * 0.45f, h * 0.45f);
                texts[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(w * 0.05f, -h * 0.05f);
                if (GameStatus.NumPlayers >= 4)
                {
                    texts[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(w * 0.05f, h * 0.45f);
                }
            }
        }

        // Each player who is in play and alive gets either the reticle or the reload sign, chosen
        // by gunOpen; the others get neither. Alive state is read only here, so visibility changes
        // only when this method runs.
        reticles[0].SetActive((GameStatus.NumPlayers >= 1 && GameStatus.P1State.alive) && !gunOpen[0]);
        reticles[1].SetActive((GameStatus.NumPlayers >= 2 && GameStatus.P2State.alive) && !gunOpen[1]);
        reticles[2].SetActive((GameStatus.NumPlayers >= 3 && GameStatus.P3State.alive) && !gunOpen[2]);
        reticles[3].SetActive((GameStatus.NumPlayers >= 4 && GameStatus.P4State.alive) && !gunOpen[3]);

        reloadIndicators[0].SetActive((GameStatus.NumPlayers >= 1 && GameStatus.P1State.alive) && gunOpen[0]);
        reloadIndicators[1].SetActive((GameStatus.NumPlayers >= 2 && GameStatus.P2State.alive) && gunOpen[1]);
        reloadIndicators[2].SetActive((GameStatus.NumPlayers >= 3 && GameStatus.P3State.alive) && gunOpen[2]);
        reloadIndicators[3].SetActive((GameStatus.NumPlayers >= 4 && GameStatus.P4State.alive) && gunOpen[3]);
    }

    /// <summary>
    /// Places a skull at the given 1-based player's reticle position, which the layout sets even
    /// while the reticle is hidden, and parents it under this HUD.
    /// </summary>
    public void Skull(int player)
    {
        Vector2 pos = reticles[player - 1].GetComponent<RectTransform>().anchoredPosition;
        GameObject skull = Instantiate(skullPrefab);

        skull.GetComponent<RectTransform>().parent = GetComponent<RectTransform>();
        skull.GetComponent<RectTransform>().anchoredPosition = pos;
    }

    public void PlayerColor(int player, Color color)
    {
        reticles[player - 1].GetComponent<Image>().color = color;
    }

    /// <summary>
    /// Stores the reload flag for a 1-based player and reruns the full layout and visibility pass.
    /// </summary>
    public void GunOpen(int player, bool open)
    {
        gunOpen[player - 1] = open;
        UpdatePlayerStatus();
    }
}
