/*
 * An exception type that adds no members to Exception.
 */
using System;

namespace NormeTo.Core.Exceptions
{
    public class OptigemP2rStepAuthException : Exception
    {
    }
}
