// Stand-in for the helper that a JSON class generator writes beside its classes (no registry
// serves it): written from its callers in src/MyProject and compiled into MyProject, with only
// what they call. A missing key reads as null, or as the type's default for a value.
namespace JsonCSharpClassGenerator
{
    using System;
    using Newtonsoft.Json.Linq;

    internal static class JsonClassHelper
    {
        public delegate T ValueReader<T>(JObject obj);

        public static T GetJToken<T>(JObject obj, string key) where T : JToken
        {
            return obj[key] as T;
        }

        public static double ReadFloat(JValue value)
        {
            return value == null ? 0 : (double)value;
        }

        public static int ReadInteger(JValue value)
        {
            return value == null ? 0 : (int)value;
        }

        public static bool ReadBoolean(JValue value)
        {
            return value != null && (bool)value;
        }

        public static string ReadString(JValue value)
        {
            return value == null ? null : (string)value;
        }

        public static T ReadStronglyTypedObject<T>(JObject obj) where T : class
        {
            return obj == null ? null : (T)Activator.CreateInstance(typeof(T), obj);
        }

        public static object ReadArray<T>(JArray array, ValueReader<T> reader, Type arrayType)
        {
            if (array == null) return null;
            Array result = Array.CreateInstance(arrayType.GetElementType(), array.Count);
            for (int index = 0; index < array.Count; index++)
            {
                result.SetValue(reader((JObject)array[index]), index);
            }
            return result;
        }
    }
}
