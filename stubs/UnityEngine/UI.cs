// Stand-in for the Unity engine's UI elements (UnityEngine.UI Text and Image), written from what
// the game's scripts call: they hold what is shown, nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}
