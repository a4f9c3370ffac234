/*
 * Appends timestamped debug, info or error entries to a named file through one shared instance.
 * Writes are locked so concurrent calls in this process don't interleave.
 */
using System;
using System.IO;

namespace ososoi
{
    public class Logger
    {
        private static readonly Logger instance = new Logger();

        public static Logger Instance
        {
            get { return instance; }
        }

        public void d(String file, String msg) { write(file, "D", msg); }
        public void i(String file, String msg) { write(file, "I", msg); }
        public void e(String file, String msg) { write(file, "E", msg); }

        private void write(String file, String level, String msg)
        {
            lock (this)
                File.AppendAllText(file, String.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}", DateTime.Now, level, msg));
        }
    }
}
