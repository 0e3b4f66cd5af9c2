// Stand-in for the game's HTTP server: the command line.
//   dotnet run --project stubs/GameServer -- --port 8080 --notices file.json --files dir
// Runs until Ctrl+C.
using System;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        int port = 8080;
        string notices = null;
        string files = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--notices": notices = args[i + 1]; break;
                case "--files": files = args[i + 1]; break;
                default:
                    Console.Error.WriteLine("usage: GameServer --port 8080 --notices file.json --files dir");
                    return 2;
            }
        }
        GameServer server = new GameServer(port, notices, files);
        server.Start();
        Console.WriteLine("GameServer listening on " + server.Url);

        ManualResetEvent quit = new ManualResetEvent(false);
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };
        quit.WaitOne();
        server.Stop();
        return 0;
    }
}
