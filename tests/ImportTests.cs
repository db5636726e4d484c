/*
 * Checks import against a local page server. SitePage answers HTTP requests through the default
 * web proxy. ImportGameTask copies exported files into the download folder and reads the resource
 * URL. The page parsers give empty results when runGame is absent or the page cannot be fetched,
 * and runKK starts the run program found through the registry install folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using kkGameShare;
using kkGameShare.model;
using Microsoft.Win32;
using Xunit;

namespace kkGameShare.Tests
{
    /// <summary>
    /// Serves one page on 127.0.0.1 and is made the program's HTTP proxy, as http_proxy does for
    /// the program, so the game site's URL reaches it. Keeps the request lines it was sent.
    /// </summary>
    class SitePage : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS pick a free port, which is read back below for the proxy.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> requests = new List<string>();

        public SitePage(string html)
        {
            listener.Start();
            // Through this proxy, every HTTP request reaches the listener, and its request line
            // carries the full URL.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            byte[] body = Encoding.UTF8.GetBytes(html);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream);
                            // Keeps the request line, then skips the headers up to the blank line;
                            // no body is read.
                            lock (requests) requests.Add(reader.ReadLine());
                            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                            // A fixed reply with Content-Length and Connection: close, so the
                            // client reads exactly the page and the socket closes after each
                            // request.
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            stream.Write(body, 0, body.Length);
                        }
                    }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Stopping the listener makes AcceptTcpClient throw SocketException, which ends the
            // loop. The proxy setting stays, so later requests fail.
            listener.Stop();
        }
    }

    public class ImportTests
    {
        /// <summary>
        /// The runGame call carries gid, a second argument, the name and the resource URL.
        /// </summary>
        const string page = "<html><body>\n<script>\nclient_api.runGame(55, 1, '三国', 'http://res.games.example/1001/main.swf?v=2&a=b');\n</script>\n</body></html>";

        [Fact]
        public void importGameCopiesIntoTheDownloadFolderAndReadsTheResourceUrl()
        {
            string dir = StartTests.newDir();
            Config.def_save_dir = Path.Combine(dir, "kk");
            // Here the export folder already includes basePath, unlike exportPath in the export
            // test.
            Config.exportPath = Path.Combine(dir, "usb", Config.basePath);
            Directory.CreateDirectory(Path.Combine(Config.exportPath, "game", "1001", "data"));
            File.WriteAllText(Path.Combine(Config.exportPath, "game", "1001", "data", "level1.dat"), "level");
            GameInfo game = new GameInfo { rid = "1001", gid = "55", name = "三国" };

            using (SitePage site = new SitePage(page))
            {
                new ImportGameTask(game).importGame();
                // Import must fetch exactly one page: the resource page for rid 1001.
                Assert.Equal(new[] { "GET http://client.games.example/resource/1001 HTTP/1.1" }, site.requests);
            }

            Assert.Equal("level", File.ReadAllText(Path.Combine(Config.def_save_dir, "YYGameBox", "download", "1001", "data", "level1.dat")));
            Assert.Equal("http://res.games.example/1001/main.swf?v=2&a=b", game.resUrl);
        }

        [Fact]
        public void gameSitePageGivesTheRunGameArgumentsAndNothingWhenUnreadable()
        {
            using (new SitePage(page))
            {
                Assert.Equal("http://res.games.example/1001/main.swf?v=2&a=b", Config.getGameResUrl("1001"));
                // The expected array is gid, name, URL, null, then the call's second argument.
                Assert.Equal(new[] { "55", "三国", "http://res.games.example/1001/main.swf?v=2&a=b", null, "1" }, Config.getGameInfo("1001"));
            }
            using (new SitePage("<html><body>游戏维护中</body></html>"))
            {
                Assert.Null(Config.getGameResUrl("1001"));
                // A page without runGame gives five nulls, not a null array.
                Assert.Equal(new string[5], Config.getGameInfo("1001"));
            }
            // The listener is stopped: the page cannot be read.
            Assert.Null(Config.getGameResUrl("1001"));
            // With the listener stopped, the fetch fails and the results match the no-match case.
            Assert.Equal(new string[5], Config.getGameInfo("1001"));
        }

        [Fact]
        public void runKKStartsTheLauncherRunProgramWithTheGame()
        {
            string dir = StartTests.newDir();
            string script = Path.Combine(dir, "gameboxrun.exe");
            // A shell script under the run program's name writes its arguments to a temp file and
            // renames it, so args.txt appears only when complete.
            File.WriteAllText(script, "#!/bin/sh\necho \"$*\" > \"$0.tmp\" && mv \"$0.tmp\" \"" + Path.Combine(dir, "args.txt") + "\"\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\zalvilin\\gamebox");
            object installDir = key.GetValue("InstallDir");
            // Points the install folder at the temp directory; the finally block restores the old
            // value or deletes it.
            key.SetValue("InstallDir", dir);
            try
            {
                Config.runKK(new GameInfo { rid = "1001", gid = "55", resUrl = "http://res.games.example/1001/main.swf?v=2&a=b" });
            }
            finally
            {
                if (installDir != null) key.SetValue("InstallDir", installDir); else key.DeleteValue("InstallDir");
            }
            string args = Path.Combine(dir, "args.txt");
            // Waits for the started program by polling up to 100 times at 100 ms, about ten
            // seconds.
            for (int i = 0; i < 100 && !File.Exists(args); i++) Thread.Sleep(100);
            // The arguments are joined with ^=^ and ^&^: first the percent-encoded URL, then rid,
            // then gameId.
            Assert.Equal("run_game:url^=^http%3A%2F%2Fres.games.example%2F1001%2Fmain.swf%3Fv%3D2%26a%3Db^&^rid^=^1001^&^gameId^=^55\n", File.ReadAllText(args));
        }
    }
}
