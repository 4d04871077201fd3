using System;

/// <summary>
/// The game's start: `dotnet run --project example [save folder]`, then one command a line on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Game.Start(args.Length > 0 ? args[0] : null);
        string line;
        while (Game.Running && (line = Console.ReadLine()) != null)
        {
            Console.Write(Game.Run(line));
        }
        if (Game.Running) UnityEngine.Application.Quit();
    }
}
