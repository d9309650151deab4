/*
 * Plain exception type with no state; its constructors pass message and inner exception unchanged
 * to System.Exception.
 */
using System;

namespace NormeTo.Core
{
    public class DatabaseObjectNotFoundException : Exception
    {
        public DatabaseObjectNotFoundException() {}

        public DatabaseObjectNotFoundException(string message) : base(message) {}

        public DatabaseObjectNotFoundException(string message, Exception innerException)
            : base(message, innerException) {}
    }
}
