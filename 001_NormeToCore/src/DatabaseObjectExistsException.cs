/*
 * Plain exception type whose three constructors pass message and inner exception straight to
 * System.Exception.
 */
using System;

namespace NormeTo.Core
{
    public class DatabaseObjectExistsException : Exception
    {
        public DatabaseObjectExistsException() {}

        public DatabaseObjectExistsException(string message) : base(message) {}

        public DatabaseObjectExistsException(string message, Exception innerException) : base(message, innerException) {}
    }
}
