/*
 * Supplies the current UTC time through an interface instead of DateTime.UtcNow.
 */
using System;

namespace NormeTo.Core
{
    public interface ITimeService
    {
        DateTime UtcNow { get; }
    }
}
