// Starts the game as Unity would, from scene 0, then plays it from one command a line.
using System;

Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        var said = Host.Do(line);
        if (said != null) Console.WriteLine(said);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
}
