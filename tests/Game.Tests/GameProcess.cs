/*
 * Starts a built game program under dotnet as a child process, sends it text commands on standard
 * input and gathers what it writes to output and error into one shared list of lines. Player gives
 * each client its own temp data folder of links plus an edited client.json, and Server returns
 * only after the server prints its lobby line. Mark, WaitFor, Expect and Shows all search that
 * list, where a mark taken before a command limits the search to what came after it. Dispose stops
 * the process and deletes the temp folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Game.Tests
{
    /// <summary>
    /// Runs the player (or the stand-in server) as its own process, as a user would, and reads what it prints.
    /// </summary>
    public sealed class GameProcess : IDisposable
    {
        /// <summary>
        /// Solution folder, found once; every program and data path is built from it.
        /// </summary>
        public static readonly string Root = FindRoot();
        readonly Process m_Process;
        /// <summary>
        /// Lines from output and error in arrival order; the read callbacks run on other threads,
        /// so every access locks the list.
        /// </summary>
        readonly List<string> m_Lines = new List<string>();
        string m_TempDir;

        GameProcess(string project, string args)
        {
            // Runs the stub build whose configuration matches the test build, judged by a
            // /Release/ segment in the test's own folder.
            string config = AppContext.BaseDirectory.Contains("/Release/") ? "Release" : "Debug";
            string dll = Path.Combine(Root, "stubs", project, "bin", config, "net10.0", project + ".dll");
            var info = new ProcessStartInfo("dotnet", "exec \"" + dll + "\" " + args)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            m_Process = Process.Start(info);
            // Handlers are attached before BeginOutputReadLine starts reading, so no line is
            // missed; a null Data marks a stream's end and is skipped.
            m_Process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_Lines) m_Lines.Add(e.Data); };
            m_Process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (m_Lines) m_Lines.Add(e.Data); };
            m_Process.BeginOutputReadLine();
            m_Process.BeginErrorReadLine();
        }

        static string FindRoot()
        {
            string dir = AppContext.BaseDirectory;
            // Climbs one folder at a time until Game.sln is found; past the filesystem root the
            // folder becomes null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "Game.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public static int FreePort()
        {
            // Port 0 makes the system pick an unused loopback port; the listener is stopped before
            // returning, leaving the port closed for the game to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>A player whose data folder holds the game's resources (with load type 1, asset bundles: only
        /// StreamingAssets) and a client.json naming this lobby port and load type.</summary>
        public static GameProcess Player(int lobbyPort, int loadType = 0)
        {
            string dir = DataFolder(lobbyPort, loadType);
            var player = new GameProcess("UnityPlayer", "--data \"" + Path.Combine(dir, "data") + "\" --persistent \"" + Path.Combine(dir, "persistent") + "\"");
            player.m_TempDir = dir;
            return player;
        }

        /// <summary>A new temp folder whose data folder (data/) is what Player describes; persistent/ is for the saved login.</summary>
        public static string DataFolder(int lobbyPort, int loadType = 0)
        {
            // A GUID in the name keeps every player's folder apart, so several players in one test
            // never share a saved login.
            string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            string assets = Path.Combine(dir, "data", "StreamingAssets");
            Directory.CreateDirectory(assets);
            // With load type 1 no Resources link is made, leaving the client only what is under
            // StreamingAssets.
            if (loadType == 0)
                Directory.CreateSymbolicLink(Path.Combine(dir, "data", "Resources"), Path.Combine(Root, "001_Client", "Resources"));
            foreach (string entry in Directory.GetFileSystemEntries(Path.Combine(Root, "001_Client", "StreamingAssets")))
                if (Path.GetFileName(entry) != "client.json")
                    File.CreateSymbolicLink(Path.Combine(assets, Path.GetFileName(entry)), entry);
            string json = File.ReadAllText(Path.Combine(Root, "001_Client", "StreamingAssets", "client.json"));
            // Every 9000 in the text becomes the lobby port, and "LoadType": 0 becomes the given
            // type; with type 0 that second replace changes nothing.
            File.WriteAllText(Path.Combine(assets, "client.json"), json.Replace("9000", lobbyPort.ToString()).Replace("\"LoadType\": 0", "\"LoadType\": " + loadType));
            return dir;
        }

        public static GameProcess Server(int lobbyPort, int players)
        {
            var server = new GameProcess("GameServer", "--lobby-port " + lobbyPort + " --fight-port " + FreePort() + " --players " + players
                + " --data \"" + Path.Combine(Root, "001_Client") + "\"");
            // Blocks until the server prints its lobby line, so tests start players only after it.
            server.WaitFor("game server: lobby");
            return server;
        }

        /// <summary>Where the output stands now; WaitFor looks only after it.</summary>
        public int Mark { get { lock (m_Lines) return m_Lines.Count; } }

        public void Send(string command)
        {
            m_Process.StandardInput.WriteLine(command);
            m_Process.StandardInput.Flush();
        }

        /// <summary>The first line after mark that contains text, within the timeout.</summary>
        public string WaitFor(string text, int mark = 0, int timeoutMs = 30000)
        {
            // Polls every 50 ms, scanning from mark each time; if the process has exited, the loop
            // stops after one last scan and throws with the output since mark rather than waiting
            // out the timeout.
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < timeoutMs)
            {
                lock (m_Lines)
                {
                    for (int i = mark; i < m_Lines.Count; ++i)
                        if (m_Lines[i].Contains(text))
                            return m_Lines[i];
                }
                if (m_Process.HasExited)
                    break;
                Thread.Sleep(50);
            }
            throw new TimeoutException("\"" + text + "\" did not appear; output:\n" + Output(mark));
        }

        /// <summary>Sends a command and waits for a line that it brings.</summary>
        public string Expect(string command, string text, int timeoutMs = 30000)
        {
            // The mark is taken before sending, so even a quick reply falls after it.
            int mark = Mark;
            Send(command);
            return WaitFor(text, mark, timeoutMs);
        }

        /// <summary>Asks "show path" until what it prints holds text (the screen may take some frames to get there); returns all it printed.</summary>
        public string Shows(string path, string text, int timeoutMs = 30000)
        {
            // Each try sends a fresh show and gives it one second; the overall timeout is checked
            // only after a failed try, so a call can run about a second past timeoutMs.
            var clock = Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    int mark = Mark;
                    Expect("show " + path, text, 1000);
                    // The pause lets more of that printout arrive, so the returned text holds the
                    // listing and not only the matching line.
                    Thread.Sleep(100);
                    return Output(mark);
                }
                catch (TimeoutException)
                {
                    if (clock.ElapsedMilliseconds > timeoutMs)
                        throw;
                }
            }
        }

        public string Output(int mark = 0)
        {
            var sb = new StringBuilder();
            lock (m_Lines)
                for (int i = mark; i < m_Lines.Count; ++i)
                    sb.AppendLine(m_Lines[i]);
            return sb.ToString();
        }

        public void Dispose()
        {
            try
            {
                // quit is sent first; a process still running after 3 s is killed with its child
                // processes.
                if (!m_Process.HasExited)
                {
                    Send("quit");
                    if (!m_Process.WaitForExit(3000))
                        m_Process.Kill(true);
                }
            }
            catch (Exception)
            {
            }
            // Reached even when stopping failed, since errors there are swallowed above.
            m_Process.Dispose();
            if (m_TempDir != null)
                DeleteTree(m_TempDir);
        }

        /// <summary>Deletes the folder, removing the links in it without following them.</summary>
        internal static void DeleteTree(string dir)
        {
            // Recurses only into real folders; a link, to a file or a folder, is deleted as an
            // entry, leaving the game files it points to in place.
            foreach (string entry in Directory.GetFileSystemEntries(dir))
            {
                if (new FileInfo(entry).LinkTarget == null && Directory.Exists(entry))
                    DeleteTree(entry);
                else
                    File.Delete(entry);
            }
            Directory.Delete(dir);
        }
    }
}
