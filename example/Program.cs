// The example's entry point: starts the game, then runs one typed command a line and prints the screen after it.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            bool quit = false;
            Application.quitting += () => quit = true;
            Host.Start();
            Console.WriteLine(Host.Screen().TrimEnd());
            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Console.WriteLine(Host.Run(line).TrimEnd());
            }
        }
    }
}
