/*
 * Appends exception details to log.txt, resolved against the current directory. Create rotates
 * that file into logarchive.txt once it grows too large, replacing any earlier archive.
 */
using System;
using System.IO;

namespace velriZa2XLS
{
    static class Logger
    {
        private static string logfilename = "log.txt";
        private static string archive = "logarchive.txt";

        public static void Create()
        {
            if (File.Exists(logfilename))
            {
                // At 128000 bytes or more the log moves to the archive and the next write starts a
                // new log.txt.
                if (new FileInfo(logfilename).Length >= 128000)
                {
                    File.Delete(archive);
                    File.Copy(logfilename, archive);
                    File.Delete(logfilename);
                }
            }
        }

        public static void writeException(Exception ex)
        {

            // Each exception is logged in three appends: timestamp and message, then type, target
            // site and source, then a dashed separator line.
            String data = System.DateTime.Now.ToString() + " ; " + ex.Message + Environment.NewLine;
            File.AppendAllText(logfilename, data);
            data = ex.GetType()?.ToString()
             + " ; " + ex.TargetSite?.ToString()
             + " ; " + ex.Source
             + " ; " + ex.TargetSite?.ToString()
             + Environment.NewLine;

            File.AppendAllText(logfilename, data);
            data = "---------------------------" + Environment.NewLine;

            File.AppendAllText(logfilename, data);
        }

        public static void writeUnhandledException(Exception ex)
        {
            // Same layout as writeException; only the leading marker differs.
            String data = "***UNHANDLED***" + System.DateTime.Now.ToString() + " ; " + ex.Message + Environment.NewLine;
            File.AppendAllText(logfilename, data);
            data = ex.GetType()?.ToString()
             + " ; " + ex.TargetSite?.ToString()
             + " ; " + ex.Source
             + " ; " + ex.TargetSite?.ToString()
             + Environment.NewLine;

            File.AppendAllText(logfilename, data);
            data = "---------------------------" + Environment.NewLine;
            File.AppendAllText(logfilename, data);
        }
        public static void writeData(string[] exdata)
        {
            string data = "";
            // Example: {"a", "b"} becomes "a : b : ", with a trailing separator and no newline, so
            // the next entry continues on that line.
            foreach (string row in exdata)
            {
                data += row + " : ";
            }
            File.AppendAllText(logfilename, data);
        }
    }
}
