// Stand-in for the JsonFx plug-in: JsonReader.Deserialize hands on to System.Text.Json, reading
// public fields, enums by name or number, and property names whatever their case.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
            Converters = { new JsonStringEnumConverter(null, true) }
        };

        public static T Deserialize<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }
}
