using System;

/// <summary>
/// Boots the game (or the scene named as the first argument) and plays standard input, one command
/// a line, printing the screen after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Boot(args.Length > 0 ? args[0] : "Shop");
        Console.Write(Host.Screen());
        for (string line; !Host.Over && (line = Console.ReadLine()) != null;)
        {
            Console.Write(Host.Step(line));
        }
    }
}
