// Stand-in for JsonFx.Json 1.4: the member rules of its reader and writer, written for this project (on Newtonsoft.Json).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    internal static class JsonFxSettings
    {
        private static readonly JsonFxContractResolver resolver = new JsonFxContractResolver();

        // Enums are written by name and read from a name or a number; keys missing from the text leave the
        // object's initialiser values, unknown keys are skipped, and a list or object that is in the text
        // replaces the initialiser's one (it is not appended to).
        internal static JsonSerializer CreateSerializer()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.ContractResolver = resolver;
            settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
            settings.MissingMemberHandling = MissingMemberHandling.Ignore;
            settings.NullValueHandling = NullValueHandling.Include;
            settings.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
            settings.TypeNameHandling = TypeNameHandling.None;
            settings.DateParseHandling = DateParseHandling.None;
            settings.CheckAdditionalContent = true;
            settings.Formatting = Formatting.None;
            settings.Converters.Add(new StringEnumConverter());
            return JsonSerializer.Create(settings);
        }
    }

    // JsonFx's member rules: public instance fields and public read/write properties, minus [JsonIgnore];
    // the key is the [JsonName] where there is one, else the member's name.
    internal sealed class JsonFxContractResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            // Walked from the most derived type (so a member hides a base one of the same name), listed base first.
            List<List<MemberInfo>> perType = new List<List<MemberInfo>>();
            HashSet<string> seen = new HashSet<string>();
            for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
            {
                List<MemberInfo> own = new List<MemberInfo>();
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(JsonIgnoreAttribute), true) || !seen.Add(f.Name))
                    {
                        continue;
                    }
                    own.Add(f);
                }
                foreach (PropertyInfo p in t.GetProperties(flags))
                {
                    if (p.GetIndexParameters().Length != 0 || p.GetGetMethod() == null || p.GetSetMethod() == null)
                    {
                        continue;
                    }
                    if (p.IsDefined(typeof(JsonIgnoreAttribute), true) || !seen.Add(p.Name))
                    {
                        continue;
                    }
                    own.Add(p);
                }
                perType.Insert(0, own);
            }
            List<MemberInfo> members = new List<MemberInfo>();
            foreach (List<MemberInfo> own in perType)
            {
                members.AddRange(own);
            }
            return members;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            JsonNameAttribute jsonName = member.GetCustomAttribute<JsonNameAttribute>(true);
            property.PropertyName = jsonName != null && !string.IsNullOrEmpty(jsonName.Name) ? jsonName.Name : member.Name;
            property.Readable = true;
            property.Writable = true;
            property.Ignored = false;
            return property;
        }
    }
}
