// Stands in for the UtilLog library: a logger that appends timestamped lines to a log file.
using System;
using System.IO;

namespace UtilLog
{
    public class Logger
    {
        private readonly string path;
        private static readonly object fileLock = new object();

        public Logger(string path)
        {
            this.path = path;
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        public void Debug(string message)
        {
            Write("DEBUG", message);
        }

        private void Write(string level, string message)
        {
            lock (fileLock)
            {
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine);
            }
        }
    }
}
