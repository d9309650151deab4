namespace NormeTo.Core
{
    /// <summary>
    ///     Wrapper around SQLite's IgnoreAttribute.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class EncryptedFieldAttribute : SQLite.IgnoreAttribute
    {
    }
}
