/*
 * Defines the exception type for GWS errors, carrying an optional message.
 */
using System;

namespace MibeTo.Application
{
    public class GWSException : System.Exception
    {
        public GWSException(string message) : base(message) {}

        public GWSException() : base()
        {

        }
    }
}
