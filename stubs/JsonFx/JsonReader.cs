// Stand-in for JsonFx.Json 1.4: JsonReader, written for this project (hands on to Newtonsoft.Json).
using System.IO;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    // Reads one JSON value from a string into a typed object. Text that is not valid JSON throws.
    public class JsonReader
    {
        private readonly string input;

        public JsonReader(string input)
        {
            this.input = input;
        }

        public T Deserialize<T>()
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                throw new JsonReaderException("JsonReader: the input holds no JSON value");
            }
            JsonSerializer serializer = JsonFxSettings.CreateSerializer();
            using (StringReader text = new StringReader(input))
            using (JsonTextReader reader = new JsonTextReader(text))
            {
                return serializer.Deserialize<T>(reader);
            }
        }
    }
}
