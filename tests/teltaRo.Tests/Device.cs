using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Stubs.SolvizoApi;

namespace teltaRo.Tests
{
    /// <summary>The way tests drive the app: the device stand-in (stubs/Device) run as a child process for each app start, so
    /// every start begins afresh as after a restart, against this test's own server replacement (<see cref="Store"/>) and data
    /// folder (kept for the next start). Actions are the device's lines (README, "Start"); each returns the next screen.</summary>
    public sealed class Device : IDisposable
    {
        /// <summary>
        /// One limit serves every wait: each screen line, the exit after "quit" and the exit after
        /// a "closed" screen.
        /// </summary>
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(90);

        /// <summary>
        /// Each Device has its own server, so a test can change its Store data without touching
        /// other tests.
        /// </summary>
        public readonly WebApplication Server = Program.Start(0);
        /// <summary>
        /// The data folder outlives each app start, which is how a saved login survives a restart.
        /// Dispose deletes it.
        /// </summary>
        public readonly string DataDir = Directory.CreateTempSubdirectory("teltaRo").FullName;
        private readonly StringBuilder _log = new StringBuilder();
        private Process _app;
        private BlockingCollection<string> _lines;

        public Store Store => Server.Services.GetRequiredService<Store>();

        /// <summary>The last screen, without its closing ">" line.</summary>
        public string Screen { get; private set; }

        /// <summary>The app's process has ended (Back out of the app, or quit).</summary>
        public bool Closed => _app == null || _app.HasExited;

        /// <summary>What the device wrote besides the screens: logs, crashes.</summary>
        public string Log
        {
            get
            {
                // The stderr handler appends from another thread, so every use of _log takes this
                // lock.
                lock (_log)
                    return _log.ToString();
            }
        }

        /// <summary>Starts the app (ending the running one first) and returns its first screen.</summary>
        public string Start()
        {
            Quit();
            // DOTNET_HOST_PATH is the host that runs the tests when the dotnet CLI sets it;
            // otherwise "dotnet" is looked up on PATH.
            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardInputEncoding = new UTF8Encoding(false)
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Stubs.Device.dll"));
            start.Environment["TELTARO_API_URL"] = Server.Urls.First() + "/api";
            start.Environment["TELTARO_DATA_DIR"] = DataDir;
            _app = Process.Start(start);
            // The handler is attached before BeginErrorReadLine, so no stderr line is missed.
            _app.ErrorDataReceived += (sender, e) =>
            {
                lock (_log)
                    _log.AppendLine(e.Data);
            };
            _app.BeginErrorReadLine();
            // Each start gets a new queue, and the thread captures its own queue and reader, so
            // output from an earlier process never mixes into this one's screens.
            var lines = _lines = new BlockingCollection<string>();
            var output = _app.StandardOutput;
            new Thread(() =>
            {
                for (var line = output.ReadLine(); line != null; line = output.ReadLine())
                    lines.Add(line);
                // Marking the queue complete at end of output lets Read tell a finished device
                // from a slow one.
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            return Read();
        }

        /// <summary>Does one action (e.g. "tap btnLogin", "type txtPassword Sara@123", "ok", "back") and returns the next screen.</summary>
        public string Do(string action)
        {
            _app.StandardInput.WriteLine(action);
            // Flush so the device gets the line before Read starts waiting for its answer.
            _app.StandardInput.Flush();
            return Read();
        }

        /// <summary>The screen's line of the view (or bottom navigation item) with this id name; null when it is not shown.</summary>
        public string Line(string id) => Screen.Split('\n').FirstOrDefault(l => l.TrimStart(' ', '*').StartsWith(id + " ") || l.Contains(": " + id + " "));

        public void Dispose()
        {
            Quit();
            // The server stops only after the app has quit, so the app never talks to a stopped
            // server while closing.
            Server.DisposeAsync().AsTask().Wait();
            Directory.Delete(DataDir, true);
        }

        private string Read()
        {
            var screen = new StringBuilder();
            while (true)
            {
                // TryTake also fails at once when the queue is complete and empty; IsCompleted
                // tells that case from a timeout.
                if (!_lines.TryTake(out var line, Timeout))
                {
                    var why = _lines.IsCompleted ? "The device ended without finishing its screen" : "The app did not answer within " + Timeout;
                    // Kill before throwing so a hung device does not outlive the test.
                    Kill();
                    throw new TimeoutException(why + ":\n" + screen + "\n--- log:\n" + Log);
                }
                // The ">" line ends a screen and is not kept in it.
                if (line == ">")
                    break;
                screen.AppendLine(line);
            }
            // Dropping "\r" lets tests match "\n" endings on any platform.
            Screen = screen.ToString().Replace("\r", "");
            // A "closed" screen means the app is exiting. Waiting here makes Closed true as soon
            // as Do returns.
            if (Screen == "closed\n")
                _app.WaitForExit(Timeout);
            return Screen;
        }

        private void Quit()
        {
            // Does nothing before the first Start or after the app has ended. Start and Dispose
            // both rely on that.
            if (Closed)
                return;
            _app.StandardInput.WriteLine("quit");
            _app.StandardInput.Flush();
            if (!_app.WaitForExit(Timeout))
                Kill();
        }

        private void Kill()
        {
            if (!_app.HasExited)
                _app.Kill(true);
            // No limit here: once killed, the process must end before the next Start or Dispose
            // goes on.
            _app.WaitForExit();
        }
    }
}
