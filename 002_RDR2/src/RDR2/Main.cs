/*
 * Knocks the player's character into a ragdoll on demand, driven by the keyboard keys R and E or
 * the gamepad buttons B and A. Key events set the held flags, and each tick combines them with the
 * gamepad state read that tick. Ragdoll starts only if the character isn't already ragdolling and
 * is vaulting, in the air, or on a horse with both inputs held. Ctrl with R flips the Euphoria
 * setting passed to the ragdoll call and shows a subtitle.
 */
using RDR2.Native;
using RDR2.Math;
using RDR2.UI;
using SharpDX.XInput;
using System;
using System.Windows.Forms;
using Screen = RDR2.UI.Screen;

namespace RDR2
{
    public class Main : Script
    {
        /// <summary>
        /// Set on R key down and cleared on R key up. Each tick reads it alongside the gamepad's B
        /// button.
        /// </summary>
        private volatile bool rHeld;
        private volatile bool eHeld;
        /// <summary>
        /// Polled each tick for the first XInput controller's buttons.
        /// </summary>
        private Controller controller;
        private Gamepad gamepad;
        private bool ragdoll;
        private Random random;
        private Rope playerRope;
        /// <summary>
        /// Passed as all four trailing boolean arguments of SET_PED_TO_RAGDOLL. Starts true and is
        /// flipped by Ctrl with R.
        /// </summary>
        private bool EuphoriaOn = true;

        #region EventHandlers
       public Main()
        {
            rHeld = false;
            eHeld = false;
            KeyDown += OnKeyDown;
            KeyUp += OnKeyUp;
            random = new Random();
            Tick += OnTick;
            controller = new Controller(UserIndex.One);
            Interval = 1;

            
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.R) { rHeld = false; }
            if (e.KeyCode == Keys.E) { eHeld = false; }
        }

        private void OnTick(object sender, EventArgs e)
        {
            Ped player = Game.Player.Character;
            bool actionR = false;
            bool actionE = false;
            if (controller.IsConnected)
            {
                gamepad = controller.GetState().Gamepad;

                // B stands in for R and A for E. These are re-read every tick, while the keyboard
                // flags stay set until key up.
                if (gamepad.Buttons.HasFlag(GamepadButtonFlags.B))
                {
                    actionR = true;
                }
                if (gamepad.Buttons.HasFlag(GamepadButtonFlags.A))
                {
                    actionE = true;
                }
            }

            if (actionR || rHeld)
            {
                // Skipping a character that is already ragdolling keeps a held input from
                // restarting the ragdoll every tick.
                if (!player.IsRagdoll)
                {
                    if (player.IsVaulting)
                    {
                        Function.Call(Hash.SET_PED_TO_RAGDOLL, player, 1500, 1500, EuphoriaOn, EuphoriaOn, EuphoriaOn, EuphoriaOn);
                    }
                    else if (player.IsInAir)
                    {
                        Function.Call(Hash.SET_PED_TO_RAGDOLL, player, 1500, 1500, EuphoriaOn, EuphoriaOn, EuphoriaOn, EuphoriaOn);
                    }
                    else
                    {
                        // Only here must both inputs be held, and the second time argument is 4000
                        // instead of 1500. A character standing on the ground gets no ragdoll.
                        if (player.IsOnHorse && (actionE || eHeld))
                        {
                            Function.Call(Hash.SET_PED_TO_RAGDOLL, player, 1500, 4000, EuphoriaOn, EuphoriaOn, EuphoriaOn, EuphoriaOn);
                        }
                    }
                }
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Because of the else, one key-down event sets at most one flag.
            if (e.KeyCode == Keys.R) { rHeld = true; }
            else if (e.KeyCode == Keys.E) { eHeld = true; }


            // rHeld is set just above, so the R press itself counts when Ctrl is down. Any other
            // key pressed with Ctrl while R is held also toggles.
            if (e.Control && rHeld)
            {
                if (EuphoriaOn == true)
                {
                    Screen.ShowSubtitle("Euphoria Physics Off");
                    EuphoriaOn = false;
                }
                else
                {
                    Screen.ShowSubtitle("Euphoria Physics On");
                    EuphoriaOn = true;
                }

            }
        }
        #endregion
    }
}
