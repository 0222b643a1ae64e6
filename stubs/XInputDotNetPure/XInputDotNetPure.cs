// Stand-in for the XInputDotNetPure gamepad library: the state of each pad, which the host sets
// (a pad the host never set reads as disconnected).
using System.Collections.Generic;

namespace XInputDotNetPure
{
    public enum PlayerIndex { One, Two, Three, Four }

    public enum ButtonState { Released, Pressed }

    public struct GamePadThumbSticks
    {
        public struct StickValue
        {
            public float X, Y;
        }

        public StickValue Left, Right;
    }

    public struct GamePadTriggers
    {
        public float Left, Right;
    }

    public struct GamePadDPad
    {
        public ButtonState Up, Down, Left, Right;
    }

    public struct GamePadButtons
    {
        public ButtonState A, B, X, Y;
    }

    public struct GamePadState
    {
        public bool IsConnected;
        public GamePadThumbSticks ThumbSticks;
        public GamePadTriggers Triggers;
        public GamePadDPad DPad;
        public GamePadButtons Buttons;
    }

    public static class GamePad
    {
        internal static readonly Dictionary<PlayerIndex, GamePadState> states = new Dictionary<PlayerIndex, GamePadState>();

        public static GamePadState GetState(PlayerIndex playerIndex) =>
            states.TryGetValue(playerIndex, out GamePadState state) ? state : default;

        /// <summary>(host) Sets what the pad reads from now on.</summary>
        public static void SetState(PlayerIndex playerIndex, GamePadState state) => states[playerIndex] = state;
    }
}
