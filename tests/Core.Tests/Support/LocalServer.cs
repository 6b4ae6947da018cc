using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Core.Tests.Support
{
    /// <summary>
    /// 在 127.0.0.1 的一個埠上以 Debian 的 python3 套件啟動真的伺服器，資料放在暫存資料夾；Dispose 時停止並刪除資料夾。
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        private readonly Process _process;

        public int Port { get; }
        /// <summary>
        /// The GUID in the name keeps the folders of servers running at the same time apart.
        /// </summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "Core.Tests." + Guid.NewGuid().ToString("N"));

        /// <summary> python3-pyftpdlib：以 user/password 登入，可寫入 Folder。 </summary>
        public static LocalServer Ftp(string user, string password)
        {
            // -w grants write access so uploads land in Folder, -d serves Folder, and -u and -P
            // set the login.
            return new LocalServer(FreePort(), "-m pyftpdlib -i 127.0.0.1 -p {0} -w -d {1} -u " + user + " -P " + password);
        }

        /// <summary> python3-aiosmtpd：收到的郵件存於 Folder/Maildir/new。 </summary>
        public static LocalServer Smtp(int port)
        {
            return new LocalServer(port, "-m aiosmtpd -n -l 127.0.0.1:{0} -c aiosmtpd.handlers.Mailbox {1}/Maildir");
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port; the listener is then stopped so
            // the server can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private LocalServer(int port, string args)
        {
            Port = port;
            Directory.CreateDirectory(Folder);
            // {0} becomes the port and {1} the folder.
            _process = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format(args, port, Folder))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            });
            // Standard error is drained into an empty handler so the server never blocks on a full
            // pipe.
            _process.ErrorDataReceived += (s, e) => { };
            _process.BeginErrorReadLine();
            // Polls every 50 ms for up to 10 seconds and returns as soon as a connection succeeds.
            for (DateTime end = DateTime.Now.AddSeconds(10); ; Thread.Sleep(50))
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    // Fails early if the process has already exited rather than waiting out the
                    // full timeout.
                    if (DateTime.Now > end || _process.HasExited)
                        throw new InvalidOperationException("server did not start: python3 " + args);
                }
            }
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            // Waits for the exit so the folder is no longer in use when it is deleted.
            _process.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }
}
