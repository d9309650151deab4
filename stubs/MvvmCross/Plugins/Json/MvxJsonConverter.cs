// Stands in for MvvmCross 5 (MvvmCross.Plugins.Json): IMvxJsonConverter over Newtonsoft.Json, with enums
// written as their names.
using System;
using System.Collections.Generic;
using MvvmCross.Platform.Platform;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MvvmCross.Plugins.Json
{
    public class MvxEnumJsonConverter : StringEnumConverter
    {
    }

    public class MvxJsonConverter : IMvxJsonConverter
    {
        /// <summary>
        /// Reference loops make serialization throw here, as Newtonsoft's default does; MvvmCross's
        /// settings set ReferenceLoopHandling.Serialize.
        /// </summary>
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter> { new MvxEnumJsonConverter() },
            DateFormatHandling = DateFormatHandling.IsoDateFormat
        };

        public string SerializeObject(object toSerialise)
        {
            return JsonConvert.SerializeObject(toSerialise, Formatting.None, Settings);
        }

        public T DeserializeObject<T>(string inputText)
        {
            return JsonConvert.DeserializeObject<T>(inputText, Settings);
        }

        public object DeserializeObject(Type type, string inputText)
        {
            return JsonConvert.DeserializeObject(inputText, type, Settings);
        }
    }
}
