/*
 * Reads a logger's file from the logs folder under the test's base directory, giving an empty
 * string if the file doesn't exist yet. WaitFor polls that file for about ten seconds for text
 * written from another thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// The loggers reconfigure one shared log4net repository, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class LogFile
    {
        public static string Read(string loggerName)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", loggerName + ".log");
            if (!File.Exists(path))
            {
                return "";
            }
            // FileShare.ReadWrite lets the file open while a logger still holds it for writing.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        public static string WaitFor(string loggerName, string text)
        {
            var watch = Stopwatch.StartNew();
            string content;
            while (!(content = Read(loggerName)).Contains(text) && watch.Elapsed.TotalSeconds < 10)
            {
                Thread.Sleep(20);
            }
            // After the time limit it returns the last content even without the text, so the
            // caller's assertion reports the failure.
            return content;
        }
    }
}
