/*
 * Each tick while the player holds the weapon matching TriggerWeaponHash, reads that player's last
 * weapon impact point and forces a lightning flash there, skipping points near the origin, points
 * 200 or more from the player, and a point that already flashed.
 */
using System;
using RDR2;
using RDR2.Math;
using RDR2.Native;

using static RDR2.Native.Function;
using static RDR2.Native.Hash;

namespace ThunderHawk
{
    public class Client : Script
    {
        const int TriggerWeaponHash = -1511427369;

        public Client()
        {
            Tick += OnTick;
            Interval = 1;
        }

        /// <summary>
        /// Last point that got a flash, so repeated readings of the same coordinate on later ticks
        /// cause only one flash.
        /// </summary>
        Vector3 _lastHitPos = Vector3.Zero;

        void OnTick(object sender, EventArgs evt)
        {
            if ((int)CurrentPlayerWeapon() != TriggerWeaponHash)
                return;

            var resultVector = new OutputArgument();
            Call(Hash.GET_PED_LAST_WEAPON_IMPACT_COORD, Game.Player.Character.Handle, resultVector);
            var targetLocation = resultVector.GetResult<Vector3>();

            // A point within 1 unit of the origin on X and Y counts as no impact, since
            // DistanceTo2D ignores Z; the 200 limit is a full 3D distance from the player.
            if (targetLocation.DistanceTo2D(Vector3.Zero) > 1f && targetLocation.DistanceTo(Game.Player.Character.Position) < 200f && _lastHitPos != targetLocation)
            {
                Call(FORCE_LIGHTNING_FLASH_AT_COORDS, targetLocation.X, targetLocation.Y, targetLocation.Z);

                _lastHitPos = targetLocation;
            }
        }

        GTA.Native.WeaponHash CurrentPlayerWeapon()
        {
            var returnValue = new OutputArgument();
            Call(GET_CURRENT_PED_WEAPON, Game.Player.Character.Handle, returnValue, 0, 0, 1);
            return returnValue.GetResult<GTA.Native.WeaponHash>();
        }
    }
}
