// Stand-in for the gamepad API: one gamepad, connected or not, set from the host's lines.
using System;

namespace SharpDX.XInput
{
    public enum UserIndex
    {
        One,
    }

    [Flags]
    public enum GamepadButtonFlags
    {
        None = 0,
        A = 1,
        B = 2,
    }

    public struct Gamepad
    {
        public GamepadButtonFlags Buttons;
    }

    public struct State
    {
        public Gamepad Gamepad;
    }

    public class Controller
    {
        // The gamepad on user index One, or null while none is connected.
        internal static Gamepad? Pad;

        public Controller(UserIndex userIndex)
        {
        }

        public bool IsConnected => Pad.HasValue;

        public State GetState() => new State { Gamepad = Pad.Value };
    }
}
