using System;

namespace MibeTo.Application
{
	/// <summary>
	/// EXCEPTION de MibeTo
	/// </summary>
	public class MibeToException : Exception
	{
		/// <summary>
		/// Raised with a message only; no inner exception is carried.
		/// </summary>
		public MibeToException(string message) 
            : base(message)
		{
		}
	}
}
