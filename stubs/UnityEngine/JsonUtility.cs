// Stand-in for the Unity engine's JsonUtility, through Newtonsoft.Json: fields only, as the engine
// serializes them (public or [SerializeField], of serializable types; see Cloner.SerializedFields),
// no properties; enums as numbers; null strings, arrays, lists and nested classes written empty.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly(), ObjectCreationHandling = ObjectCreationHandling.Replace };

        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                // Fields holding engine objects are left out here, while the engine's JsonUtility
                // writes them as instance ID references.
                return Cloner.SerializedFields(objectType).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                property.ValueProvider = new EmptyForNull((FieldInfo)member);
                return property;
            }
        }

        sealed class EmptyForNull : IValueProvider
        {
            readonly FieldInfo field;
            public EmptyForNull(FieldInfo field) { this.field = field; }
            public void SetValue(object target, object value) { field.SetValue(target, value); }
            public object GetValue(object target) { return field.GetValue(target) ?? Cloner.Empty(field.FieldType); }
        }
    }
}
