/*
 * Exception type that carries a message and its causing exception.
 */
using System;

namespace NormeTo.Core
{
    public class InvalidRdhStateException : Exception
	{
		public InvalidRdhStateException (string message, Exception innerException) : base (message, innerException)
		{
		}
	}
}
