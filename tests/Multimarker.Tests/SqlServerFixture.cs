/*
 * Starts bin/SqlServer.exe under mono on a free loopback port, with a new database file in the
 * temp folder, and waits until the port accepts connections. Only then does it point
 * mm50remote.ServerName at the server and call Program.doInit. Through the "Database" collection,
 * xUnit creates one instance for all classes marked with that collection. Dispose stops the
 * process and deletes the database file with its -wal and -shm companions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>
    /// SQL Server の代わり（bin/SqlServer.exe）を空いているポートと新しいデータベースファイルで起動し、
    /// mm50remote.ServerName をそこへ向けて Program.doInit() を呼ぶ。Dispose で止める。
    /// </summary>
    public sealed class SqlServerFixture : IDisposable
    {
        readonly Process server;
        readonly string dbPath;

        public int Port { get; }

        public SqlServerFixture()
        {
            string bin = Path.GetDirectoryName(typeof(SqlServerFixture).Assembly.Location);
            Port = FreePort();
            dbPath = Path.Combine(Path.GetTempPath(), "multimarker-test-" + Guid.NewGuid().ToString("N") + ".db");
            // Both paths are quoted so that folders with spaces still pass as single arguments.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "SqlServer.exe") + "\" --port " + Port + " --db \"" + dbPath + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            server = Process.Start(psi);
            // Both redirected streams are read asynchronously. Output lines are dropped, and error
            // lines are echoed with a "SqlServer: " prefix.
            server.OutputDataReceived += (s, e) => { };
            server.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine("SqlServer: " + e.Data); };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            // ServerName and doInit must wait until the server listens.
            WaitForPort();
            // The "host,port" form puts the port in the server name.
            mm50simple.mm50remote.ServerName = "127.0.0.1," + Port;
            mm50simple.Program.doInit();
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose a free port, which is read back and then released.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Tries to connect every 100 ms for up to 30 s, and stops early with the exit code if the
        /// process has ended.
        /// </summary>
        void WaitForPort()
        {
            var until = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < until)
            {
                if (server.HasExited) throw new InvalidOperationException("SqlServer.exe ended with exit code " + server.ExitCode);
                try
                {
                    using (var c = new TcpClient()) { c.Connect(IPAddress.Loopback, Port); return; }
                }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new TimeoutException("SqlServer.exe does not answer on port " + Port);
        }

        public void Dispose()
        {
            // Kills the process only if it is still running and waits up to 5 s. An
            // InvalidOperationException from the process state is ignored.
            try { if (!server.HasExited) { server.Kill(); server.WaitForExit(5000); } } catch (InvalidOperationException) { }
            server.Dispose();
            // Each file is deleted on its own, and an IOException for one does not stop the
            // others.
            foreach (string f in new[] { dbPath, dbPath + "-wal", dbPath + "-shm" })
                try { File.Delete(f); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<SqlServerFixture> { }
}
