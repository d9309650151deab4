using System;

namespace QuasaDex.Data.Sqlite
{
    /// <summary>
    /// Turns the value of a [NMHookConverter] property into the blob that is stored, and back.
    /// </summary>
    public interface INMHookConverter
    {
        byte[] SerializeObject(object toSerialise);

        object DeserializeObject(Type type, byte[] inputData);
    }
}
