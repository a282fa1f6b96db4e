// Stand-in for the game's .NET script host API that the scripts call: the Script base class, the
// player's ped and the natives, acting on one small world that Host drives and prints.
using System;
using System.Linq;
using System.Windows.Forms;
using RDR2.Math;
using ScriptHost;

namespace RDR2
{
    public abstract class Script
    {
        public event EventHandler Tick;
        public event KeyEventHandler KeyDown, KeyUp;
        public int Interval { get; set; }

        internal void OnKey(bool down, KeyEventArgs e) => (down ? KeyDown : KeyUp)?.Invoke(this, e);
        internal void OnTick() => Tick?.Invoke(this, EventArgs.Empty);
    }

    public static class Game
    {
        public static Player Player { get; internal set; }
    }

    public class Player
    {
        public Ped Character { get; } = new Ped();
    }

    public class Ped
    {
        public int Handle { get; } = 1;
        public Vector3 Position { get; set; }
        public bool IsRagdoll { get; set; }
        public bool IsVaulting { get; set; }
        public bool IsInAir { get; set; }
        public bool IsOnHorse { get; set; }
        // What the weapon natives read; set from the host's lines.
        public int Weapon { get; set; }
        public Vector3 LastWeaponImpact { get; set; }
    }

    public class Rope
    {
    }
}

namespace RDR2.Math
{
    public struct Vector3
    {
        public float X, Y, Z;
        public static readonly Vector3 Zero;

        public float DistanceTo(Vector3 v) => (float)System.Math.Sqrt((X - v.X) * (X - v.X) + (Y - v.Y) * (Y - v.Y) + (Z - v.Z) * (Z - v.Z));
        public float DistanceTo2D(Vector3 v) => (float)System.Math.Sqrt((X - v.X) * (X - v.X) + (Y - v.Y) * (Y - v.Y));

        public static bool operator ==(Vector3 a, Vector3 b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    }
}

namespace RDR2.Native
{
    public enum Hash
    {
        GET_CURRENT_PED_WEAPON,
        GET_PED_LAST_WEAPON_IMPACT_COORD,
        FORCE_LIGHTNING_FLASH_AT_COORDS,
        SET_PED_TO_RAGDOLL,
    }

    public class OutputArgument
    {
        internal object Value;

        public T GetResult<T>() => (T)Value;
    }

    public static class Function
    {
        // Getters write the player's ped's weapon or last impact into their OutputArgument; the rest act and print a line.
        public static void Call(Hash hash, params object[] args)
        {
            var ped = Game.Player.Character;
            if (hash == Hash.GET_CURRENT_PED_WEAPON)
                ((OutputArgument)args[1]).Value = ped.Weapon;
            else if (hash == Hash.GET_PED_LAST_WEAPON_IMPACT_COORD)
                ((OutputArgument)args[1]).Value = ped.LastWeaponImpact;
            else
            {
                if (hash == Hash.SET_PED_TO_RAGDOLL)
                    ped.IsRagdoll = true;
                Host.Out.WriteLine(hash + " " + string.Join(" ", args.Select(a => a is Ped p ? p.Handle : a)));
            }
        }
    }
}

namespace RDR2.UI
{
    public static class Screen
    {
        public static void ShowSubtitle(string text) => Host.Out.WriteLine("subtitle: " + text);
    }
}

namespace GTA.Native
{
    // Stand-in for the weapon hash type that Client reads the current weapon as.
    public enum WeaponHash
    {
    }
}
