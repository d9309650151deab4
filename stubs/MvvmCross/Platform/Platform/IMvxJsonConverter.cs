// Stands in for MvvmCross 5 (MvvmCross.Platform.Platform.IMvxJsonConverter); the Newtonsoft.Json
// implementation is MvvmCross.Plugins.Json.MvxJsonConverter.
using System;

namespace MvvmCross.Platform.Platform
{
    public interface IMvxJsonConverter
    {
        string SerializeObject(object toSerialise);
        T DeserializeObject<T>(string inputText);
        object DeserializeObject(Type type, string inputText);
    }
}
