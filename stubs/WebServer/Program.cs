// Stands in for the launcher's web servers: `dotnet run --project stubs/WebServer -- <folder> <port>` serves the folder until killed.
using System;
using System.IO;
using System.Threading;

StubWebServer server = StubWebServer.Start(args[0], int.Parse(args[1]));
Console.WriteLine("Serving " + Path.GetFullPath(args[0]) + " on http://127.0.0.1:" + server.port + "/");
Thread.Sleep(Timeout.Infinite);
