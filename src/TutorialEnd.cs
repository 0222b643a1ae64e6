/*
 * Ends the tutorial once every player in the game has finished: it watches each player's UI Text
 * label for the exact text Complete! and then loads testScene 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialEnd : MonoBehaviour
{
    public GameObject p1text;
    public GameObject p2text;
    public GameObject p3text;
    public GameObject p4text;
    /// <summary>
    /// These flags latch: once set they stay true even if the label text changes later.
    /// </summary>
    bool p1done = false;
    bool p2done = false;
    bool p3done = false;
    bool p4done = false;

    public string loadScene = "MainMenu";

    // Use this for initialization
    void Start()
    {

    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
    }



    // Update is called once per frame
    void Update()
    {
        // All four labels are read every frame, so all four must be assigned even when fewer
        // players are in the game.
        if (p1text.GetComponent<Text>().text == "Complete!")
        {
            p1done = true;
        }
        if (p2text.GetComponent<Text>().text == "Complete!")
        {
            p2done = true;
        }
        if (p3text.GetComponent<Text>().text == "Complete!")
        {
            p3done = true;
        }
        if (p4text.GetComponent<Text>().text == "Complete!")
        {
            p4done = true;
        }

        // Only the first NumPlayers players must be done; with NumPlayers outside 1–4, no scene is
        // loaded.
        if((GameStatus.NumPlayers == 1 && p1done == true))
        {
            Application.LoadLevel("testScene 1");
        }

        if ((GameStatus.NumPlayers == 2 && p1done == true && p2done == true))
        {
            Application.LoadLevel("testScene 1");
        }
        if ((GameStatus.NumPlayers == 3 && p1done == true && p2done == true && p3done == true))
        {
            Application.LoadLevel("testScene 1");
        }
        if ((GameStatus.NumPlayers == 4 && p1done == true && p2done == true && p3done == true && p4done == true))
        {
            Application.LoadLevel("testScene 1");
        }

    }
}
