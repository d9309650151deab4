/*
 * Guard helpers that throw when an argument is null or fails a test supplied by the caller. The
 * message names the argument and the calling file, line and member. The caller-info parameters are
 * filled in at each call site, so callers pass only the argument, its name and, for validation,
 * the test.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;

namespace NormeTo.Core
{
    public static class ArgAssertion
    {
        public static void AssertArgumentIsNotNull(
            object argument,
            string nameOfArgument,
            [CallerFilePath] string callerFilePath = "",
            [CallerMemberName] string callerMemberName = "",
            [CallerLineNumberAttribute] int callerLineNumber = 0)
        {
            if (argument is null)
            {
                var message = string.Format("{0} must not be null in {1}:{2} in {3}", nameOfArgument, Path.GetFileName(callerFilePath), callerLineNumber, callerMemberName);
                // ArgumentNullException takes the parameter name first and the message second, the
                // reverse of ArgumentException below, so both keep the name in ParamName.
                throw new ArgumentNullException(nameOfArgument, message);
            }
        }

        public static void AssertArgumentIsValid<TArgument>(
            TArgument argument,
            Func<TArgument, bool> validationTest,
            string nameOfArgument,
            [CallerFilePath] string callerFilePath = "",
            [CallerMemberName] string callerMemberName = "",
            [CallerLineNumberAttribute] int callerLineNumber = 0)
        {
            if (!validationTest(argument))
            {
                var message = string.Format("{0} failed validation in {1}:{2} in {3}", nameOfArgument, Path.GetFileName(callerFilePath), callerLineNumber, callerMemberName);
                throw new ArgumentException(message, nameOfArgument);
            }
        }
    }
}
