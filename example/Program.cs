using System;

// Starts the game: one command a line, each a touch, and the screen printed after it.
Host.Start();
Console.WriteLine(Host.Commands);
Console.WriteLine(Host.Screen());
string line;
while ((line = Console.ReadLine()) != null && Host.Command(line))
{
    Console.WriteLine(Host.Screen());
}
