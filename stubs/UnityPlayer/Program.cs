// Stand-in for the Unity player's executable: dotnet run --project stubs/UnityPlayer -- --data 001_Client [--persistent DIR]
// Runs the game at 30 frames a second and reads one command a line from standard input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace UnityPlayer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string data = "001_Client", persistent = null;
            // The Unity player takes no --data flag; it finds its data folder beside its
            // executable.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data")
                    data = args[i + 1];
                else if (args[i] == "--persistent")
                    persistent = args[i + 1];
            }

            BlockingCollection<string> commands = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    commands.Add(line);
                commands.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();

            Host.Start(data, persistent);
            while (!Application.isQuitting)
            {
                string command;
                if (commands.TryTake(out command))
                {
                    Console.Write(Host.Execute(command));
                    Console.Out.Flush();
                }
                else if (commands.IsCompleted)
                {
                    break;
                }
                Host.Run(Host.FrameTime);
            }
            EngineLoop.Quit();
            return 0;
        }
    }
}
