// Stand-in for JsonFx.Json 1.4: JsonWriter, written for this project (hands on to Newtonsoft.Json).
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    // Writes an object as JSON onto the end of a StringBuilder.
    public class JsonWriter
    {
        private readonly StringBuilder output;

        public JsonWriter(StringBuilder output)
        {
            this.output = output;
        }

        public void Write(object value)
        {
            JsonSerializer serializer = JsonFxSettings.CreateSerializer();
            using (StringWriter text = new StringWriter(output, CultureInfo.InvariantCulture))
            using (JsonTextWriter writer = new JsonTextWriter(text))
            {
                serializer.Serialize(writer, value);
            }
        }
    }
}
