// Stand-in for the Unity player: it starts the game as the engine does, then reads commands,
// one a line, from standard input until "quit" or the end of input:
//   click PATH     clicks the Button on the object at PATH (object names joined by '/')
//   wait SECONDS   runs frames for that much simulated time
// After each command it runs frames until no coroutine waits, then prints that step's log and
// sound lines and the screen.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

class Program
{
    static void Main()
    {
        Engine.Boot(Assembly.Load("Game"));
        PrintStep();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] command = line.Trim().Split(' ', 2);
            if (command[0] == "click" && command.Length == 2)
            {
                Engine.Click(command[1].Trim());
            }
            else if (command[0] == "wait" && command.Length == 2 && float.TryParse(command[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Engine.RunFor(seconds);
            }
            else
            {
                Console.WriteLine("commands: click PATH, wait SECONDS, quit");
                continue;
            }
            Engine.RunUntilIdle();
            PrintStep();
        }
    }

    static void PrintStep()
    {
        foreach (string printed in Engine.TakePrinted())
        {
            Console.WriteLine(printed);
        }
        Console.Write(Engine.DescribeScreen());
        Console.WriteLine("> ");
    }
}
