using System;

namespace QuasaDex.Data.Sqlite
{
    /// <summary>
    /// Marks a property that is stored as a blob and converted by an <see cref="INMHookConverter"/>
    /// (a class with a parameterless constructor).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NMHookConverterAttribute : Attribute
    {
        public NMHookConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }

        public Type ConverterType { get; private set; }
    }
}
