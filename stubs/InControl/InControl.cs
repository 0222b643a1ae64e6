// Stand-in for the InControl input library: the connected pads and their controls, as the game's
// scripts read them. The host connects pads and sets control values.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    public static class InputManager
    {
        /// <summary>The connected pads; the host adds them.</summary>
        public static List<InputDevice> Devices { get; } = new List<InputDevice>();
    }

    public class InputControl
    {
        int downFrame = -1;

        public float Value { get; private set; }
        public bool IsPressed => Value > 0.5f;
        public bool WasPressed => IsPressed && downFrame == Engine.frame;

        public static implicit operator float(InputControl control) => control.Value;

        /// <summary>(host) Sets the value; a button that goes down reads WasPressed in the next frame.</summary>
        public void Set(float value)
        {
            if (!IsPressed && value > 0.5f) downFrame = Engine.frame + 1;
            Value = value;
        }
    }

    public class InputDevice
    {
        public InputControl LeftStickX { get; } = new InputControl();
        public InputControl LeftStickY { get; } = new InputControl();
        public InputControl RightStickX { get; } = new InputControl();
        public InputControl RightStickY { get; } = new InputControl();
        public InputControl Action1 { get; } = new InputControl();
        public InputControl Action2 { get; } = new InputControl();
        public InputControl Action3 { get; } = new InputControl();
        public InputControl Action4 { get; } = new InputControl();
        public InputControl LeftBumper { get; } = new InputControl();
        public InputControl RightBumper { get; } = new InputControl();
        public InputControl RightTrigger { get; } = new InputControl();
        public InputControl RightStickButton { get; } = new InputControl();
        public InputControl DPadUp { get; } = new InputControl();
        public InputControl DPadDown { get; } = new InputControl();
        public InputControl DPadLeft { get; } = new InputControl();
        public InputControl DPadRight { get; } = new InputControl();
        /// <summary>(host) The menu button.</summary>
        public InputControl Menu { get; } = new InputControl();

        public bool MenuWasPressed => Menu.WasPressed;
    }
}
