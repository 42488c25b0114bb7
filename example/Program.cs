// Starts the host: the first argument names the saved-values file; each line of standard input is a command.
using System;

var host = new Host(args.Length > 0 ? args[0] : "playerprefs.txt");
Console.WriteLine("Flipman is running: type click NAME [N], key space, wait SECONDS, turn DEGREES, land, land off, hit PART SPEED, show or prefs.");
for (string line; (line = Console.ReadLine()) != null;)
{
    if (line.Trim().Length > 0) Console.WriteLine(host.Run(line));
}
