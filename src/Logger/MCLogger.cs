/*
 * Appends timestamped UTF-8 lines to daily log files and moves on to numbered files past a size
 * limit. GetInstance hands out one shared object per directory and name. A per-object lock
 * serialises the file work, so any thread can write. After each line, written or not, OnWritten
 * fires outside the lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Logger
{
    /// <summary>
    /// 文字 Log：每天一個檔 directory\name_yyyyMMdd.log，超過 size MB 時接著寫 name_yyyyMMdd_1.log、_2…。
    /// 同一個資料夾與名稱共用一個物件，可在任何執行緒寫入。
    /// </summary>
    public class MCLogger
    {
        /// <summary>
        /// Keyed by directory plus name; the first size given for a key wins.
        /// </summary>
        private static readonly Dictionary<string, MCLogger> _INSTANCES = new Dictionary<string, MCLogger>();

        private readonly object _lock = new object();
        private readonly string _name;
        private readonly string _directory;
        private readonly long _maxBytes;

        private MCLogger(string name, string directory, int size)
        {
            _name = name;
            _directory = directory;
            // Casting to long before multiplying keeps sizes above 2047 MB from overflowing int.
            _maxBytes = (long)size * 1024 * 1024;
        }

        public static MCLogger GetInstance(string name, string directory, int size)
        {
            string key = Path.Combine(directory ?? "", name);
            lock (_INSTANCES)
            {
                MCLogger logger;
                if (!_INSTANCES.TryGetValue(key, out logger))
                {
                    // A null directory becomes "", which makes Write skip CreateDirectory and
                    // write to the current directory.
                    logger = new MCLogger(name, directory ?? "", size);
                    _INSTANCES.Add(key, logger);
                }
                return logger;
            }
        }

        public void Info(string msg)
        {
            Write("INFO", msg);
        }

        public void Warn(string msg)
        {
            Write("WARN", msg);
        }

        public void Error(string msg)
        {
            Write("ERROR", msg);
        }

        /// <summary>寫入的一筆 Log。</summary>
        public class LogInfo
        {
            public DateTime Time { get; private set; }
            public string Level { get; private set; }
            public string Message { get; private set; }

            public LogInfo(DateTime time, string level, string message)
            {
                Time = time;
                Level = level;
                Message = message;
            }
        }

        /// <summary>每寫一筆 Log 後發出。</summary>
        public event Action<LogInfo> OnWritten;

        private void Write(string level, string msg)
        {
            DateTime now = DateTime.Now;
            byte[] line = Encoding.UTF8.GetBytes(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", now, level, msg, Environment.NewLine));
            lock (_lock)
            {
                // 寫不進去（資料夾無權限、檔案被鎖住）時略過這一行，不讓記錄中斷呼叫端的工作。
                try
                {
                    if (_directory.Length > 0)
                        Directory.CreateDirectory(_directory);
                    string path = Path.Combine(_directory, _name + "_" + now.ToString("yyyyMMdd") + ".log");
                    // Size is checked before each write, so a file may end past the limit. With
                    // size 1 the limit is 1048576 bytes; if the base file and _1 have both reached
                    // it, the line goes to _2. With size 0 every existing file counts as full.
                    for (int i = 1; new FileInfo(path).Exists && new FileInfo(path).Length >= _maxBytes; i++)
                        path = Path.Combine(_directory, _name + "_" + now.ToString("yyyyMMdd") + "_" + i + ".log");
                    using (FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                        fs.Write(line, 0, line.Length);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            // Runs on the caller's thread, even when the write was skipped. Errors other than IO
            // and access errors propagate before this point.
            OnWritten?.Invoke(new LogInfo(now, level, msg));
        }
    }
}
