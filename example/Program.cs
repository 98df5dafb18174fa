using System;

// The start: shows the title, then plays one typed line at a time and prints the screen after it.
Host.Load("title");
Console.Write(Host.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Host.Run(line);
    Console.Write(Host.Screen());
}
