// Stand-in for JsonFx.Json 1.4: JsonNameAttribute and JsonIgnoreAttribute, written for this project.
using System;

namespace JsonFx.Json
{
    // The JSON key for a field or property, in place of its C# name.
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class JsonNameAttribute : Attribute
    {
        public JsonNameAttribute(string jsonName)
        {
            Name = jsonName;
        }

        public string Name { get; private set; }
    }

    // A field or property that is left out of the JSON.
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class JsonIgnoreAttribute : Attribute
    {
        public JsonIgnoreAttribute()
        {
        }
    }
}
