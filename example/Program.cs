using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Example
{
    /// <summary>
    /// The start: reads standard input as the keyboard and mouse, one line per half second of
    /// frames, and prints the kitchen after each line.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var scene = new KitchenScene();
            Console.WriteLine("Each line holds keys for half a second (W A S D Mouse0 Mouse1; empty: nothing).");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var keys = new List<KeyCode>();
                foreach (var name in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    if (Enum.TryParse(name, true, out KeyCode key) && Enum.IsDefined(key)) keys.Add(key);
                    else Console.WriteLine($"unknown key '{name}' ignored");
                }

                EngineHost.Hold(keys.ToArray());
                EngineHost.Run(0.5f);
                Console.WriteLine($"t={Time.time:F2} {scene.Describe()}");
            }
        }
    }
}
