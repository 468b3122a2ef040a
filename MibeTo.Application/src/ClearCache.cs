using System;
using System.IO;

namespace MibeTo.Application
{
	/// <summary>
	/// Deletes files older than one day from a cache directory.
	/// </summary>
	sealed internal class ClearCache
	{
        string m_directory = null;

		/// <summary>
        /// Initializes a new instance of the <see cref="ClearCache"/> class.
		/// </summary>
		public ClearCache( string directory )
		{
            m_directory = directory;
		}

        /// <summary>
        /// A missing or unreadable directory makes GetFiles throw before the loop, and that
        /// exception reaches the caller.
        /// </summary>
        public void Run()
        {
            // The cutoff is one day before the current local time. At 10:00 it removes files
            // created before 10:00 yesterday.
            DateTime danger = DateTime.Now.AddDays( -1 );
            string[] directories = Directory.GetFiles(m_directory, "*.*");

            if( directories != null )
            {
                for( int x = 0; x < directories.Length; x++ )
                {
                    // A failure on one file is swallowed so the remaining files are still tried.
                    try
                    {
                        if( File.GetCreationTime( directories[x] ) < danger )
                        {
                            File.Delete( directories[x] );
                        }
                    }
                    catch{}
                }
            }
        }
	}
}
