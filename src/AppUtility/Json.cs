/*
 * Converts between JSON text and plain objects with System.Text.Json. Serialize hands the object
 * straight to JsonSerializer. Deserialize parses into a JsonDocument and walks it recursively with
 * ToObject, so nested objects and arrays come back as nested dictionaries and lists.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace AppUtility
{
    /// <summary>
    /// JSON text to and from plain objects: an object comes back as Dictionary&lt;string, object&gt;,
    /// an array as List&lt;object&gt;, a number that fits as int, and text that is not JSON as null.
    /// </summary>
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj);
        }

        public static object Deserialize(string json)
        {
            try
            {
                // The conversion runs inside the using block because a JsonElement can no longer
                // be read once its JsonDocument is disposed; the dictionaries, lists and strings
                // it returns do not depend on the document.
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    return ToObject(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        dict.Add(p.Name, ToObject(p.Value));
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    int i;
                    // Whole numbers in int range come back as int, and anything else as double: 42
                    // gives 42, 2.5 gives 2.5 and 3000000000 gives 3E+09.
                    if (e.TryGetInt32(out i))
                        return i;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
            }
            // JSON null ends up here.
            return null;
        }
    }
}
