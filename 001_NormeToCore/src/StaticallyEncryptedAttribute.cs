namespace NormeTo.Core
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    ///     Wrapper around SQLite's IgnoreAttribute.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class StaticallyEncryptedAttribute : SQLite.IgnoreAttribute
    {
    }
}
