// Starts the game at scene 0 and plays it from commands read one a line (see README.md).
Host.Start();
for (string line; (line = System.Console.ReadLine()) != null;) Host.Command(line);
