/*
 * Keeps a debug log file named debug.log in the folder of the executing assembly. On first use of
 * the class, a file larger than the size limit is deleted, and any failure to delete is ignored.
 * Each Write call appends one timestamped line. The first successful open in a process also writes
 * two header lines with the app version and OS. All errors while writing are swallowed.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Text;

namespace MibeTo.Application
{
    /// <summary>
    /// This class makes sure the program writes errors in a debug
    /// log file if an Exception is thrown that really bad.
    /// </summary>
    public sealed class EventLog
    {
        // declare contants
        private const string FORMAT_MESSAGE = "{0} -> {1}";
        
        // initialize constants
        private const long MAX_LOG_SIZE = (1000 * 1024);

        private const string FILE_NAME = "debug.log";
        
        
        /// <summary>
        /// Set before the header lines are written, so a failed header write is not retried during
        /// the process.
        /// </summary>
        private static bool headersWrote;

        static EventLog()
        {
            headersWrote = false;

            // if need to flush the log file
            if (File.Exists(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + FILE_NAME))
            {
                FileInfo info = new FileInfo(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + FILE_NAME);
                // The limit is 1000 * 1024 = 1,024,000 bytes, so a 1,024,001-byte file is deleted.
                // The size is checked only once per run, so the log can grow past it.
                if (info.Length > EventLog.MAX_LOG_SIZE)
                {
                    try
                    {
                        File.Delete(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + FILE_NAME);
                    }
                    catch
                    {
                    }
                }
            }
        }

        public static void Write(string message)
        {
            StreamWriter fs = null;
            try
            {
                // Append mode adds to the existing file and creates it if it is absent.
                fs = new StreamWriter(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + FILE_NAME, true, Encoding.Default);

                if (!headersWrote)
                {
                    headersWrote = true;
                    fs.WriteLine("# MibeTo Home Edition {0}.{1}.{2}", AppVersion.Current.Major, AppVersion.Current.Minor, AppVersion.Current.Build);
                    fs.WriteLine("# System {0} ({1})", System.Environment.OSVersion.Platform, System.Environment.OSVersion.Version.ToString());
                }

                // Each line reads like "<DateTime.Now.ToString()> -> message", using the current
                // culture's date format.
                fs.WriteLine(FORMAT_MESSAGE, DateTime.Now.ToString(), message);
            }
            catch
            {
            }
            finally
            {
                // fs stays null if the StreamWriter constructor threw.
                if (fs != null)
                    fs.Close();
            }
        }

        public static void Write(Exception e)
        {
            // Produces two separate entries, and each one reopens the file and gets its own
            // timestamp.
            EventLog.Write("Erreur :: Pile");
            EventLog.Write(e.ToString());
        }
        
    }
}
