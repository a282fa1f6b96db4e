// Stand-in for the game's script host program: loads the script assemblies named as arguments and
// creates each Script in them, then reads standard input a line at a time, acts on each line and
// raises Tick once on every script after it. README.md lists the lines.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RDR2;
using RDR2.Math;
using SharpDX.XInput;

namespace ScriptHost
{
    public static class Host
    {
        public static TextWriter Out;

        static void Main(string[] args) => Run(args, Console.In, Console.Out);

        public static void Run(string[] paths, TextReader input, TextWriter output)
        {
            Out = output;
            Game.Player = new Player();
            Controller.Pad = null;
            var scripts = paths.SelectMany(path => Assembly.LoadFrom(path).GetTypes())
                .Where(type => type.IsSubclassOf(typeof(Script)))
                .Select(type => (Script)Activator.CreateInstance(type)).ToList();
            for (string line; (line = input.ReadLine()) != null;)
            {
                var words = line.Split(new[] { ' ' }, 2);
                if (words[0] == "down" || words[0] == "up")
                    scripts.ForEach(s => s.OnKey(words[0] == "down", new KeyEventArgs((Keys)Enum.Parse(typeof(Keys), words[1]))));
                else if (words[0] == "pad")
                    Controller.Pad = words[1] == "off" ? (Gamepad?)null : new Gamepad { Buttons = (GamepadButtonFlags)Enum.Parse(typeof(GamepadButtonFlags), words[1]) };
                else if (words[0] != "tick")
                {
                    var property = typeof(Ped).GetProperty(words[0]);
                    var n = words[1].Split(' ');
                    property.SetValue(Game.Player.Character, property.PropertyType == typeof(Vector3)
                        ? new Vector3 { X = Number(n[0]), Y = Number(n[1]), Z = Number(n[2]) }
                        : Convert.ChangeType(words[1], property.PropertyType, CultureInfo.InvariantCulture));
                }
                scripts.ForEach(s => s.OnTick());
            }
        }

        static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
    }
}
