/*
 * Appends timestamped lines to core.log in the folder of the executing assembly. The static
 * constructor runs once, before the first Write, and deletes the file if it is larger than
 * MAX_LOG_SIZE bytes, so the log is trimmed only at the start and can grow past the limit while
 * the program runs. Every file error is swallowed, so logging never throws to the caller.
 */
using System;
using System.Reflection;
using System.IO;

using System.Text;

namespace MibeTo.Application
{
    internal sealed class CoreLog
    {
        private const string FORMAT_MESSAGE = "{0}:{1} -> {2}";

        /// <summary>
        /// This is compared against FileInfo.Length, so the unit is bytes.
        /// </summary>
        private const long MAX_LOG_SIZE = 1024000;
        private const string FILE_NAME = "core.log";
        
        #region Constructor

        static CoreLog()
        {
            if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + FILE_NAME))
            {
                FileInfo fi = new FileInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + FILE_NAME);
                
                if (fi.Length > MAX_LOG_SIZE)
                {
                    try
                    {
                        File.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + FILE_NAME);
                    }
                    catch {}
                }
            }
        }
        #endregion


        public static void Write(string message)
        {
            StreamWriter sw = null;
            try
            {
                // The true argument opens the file in append mode and creates it when it does not
                // exist; the file is opened and closed on every call.
                sw = new StreamWriter(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + FILE_NAME, true, Encoding.Default);
                // The line is the current time's string, a colon, the milliseconds padded to three
                // digits, then the message; for example, 7 ms becomes "007".
                sw.WriteLine(FORMAT_MESSAGE, DateTime.Now.ToString(), DateTime.Now.Millisecond.ToString("000"), message);
            }
            catch {}
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        public static void Write(Exception e)
        {
            // The header and the exception text are two separate Write calls, so each one gets its
            // own timestamp and opens the file again.
            Write("Erreur :: Pile");
            Write(e.ToString());
        }
    }
}
