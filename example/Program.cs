using System;

// Plays the host's part: scene 0 first, then the commands typed or piped in.
Host.Start();
string line;
while ((line = Console.ReadLine()) != null && Host.Execute(line))
{
}
