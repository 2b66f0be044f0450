// Plain stand-in for the Unity engine: JsonUtility, with the serializer's rules for fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static T FromJson<T>(string json)
        {
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON must represent an object type.");
                }
                // Unity refuses types derived from MonoBehaviour or ScriptableObject here with an
                // ArgumentException, but this stub tries to construct any type it is given.
                return (T)Fill(doc.RootElement, Activator.CreateInstance(typeof(T), true), 0);
            }
        }

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            if (obj == null)
            {
                return "";
            }
            MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4 }))
            {
                WriteObject(w, obj, 0);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Supported(f.FieldType)));
            }
            return fields;
        }

        static bool IsList(Type type)
        {
            return type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
        }

        static Type ElementType(Type type)
        {
            return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        }

        static bool IsComposite(Type type)
        {
            // UnityEngine.Object types fail this test, so fields holding them are left out of the
            // JSON in both directions; Unity writes such references as instance IDs instead.
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || IsList(type))
            {
                return false;
            }
            return type.IsValueType ? !type.IsGenericType : type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !type.IsGenericType;
        }

        static bool Supported(Type type)
        {
            if (IsList(type))
            {
                Type e = ElementType(type);
                return !IsList(e) && Supported(e);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || IsComposite(type);
        }

        static object Create(Type type, int depth)
        {
            if (IsList(type))
            {
                return type.IsArray ? Array.CreateInstance(ElementType(type), 0) : Activator.CreateInstance(type);
            }
            object obj = Activator.CreateInstance(type, true);
            return depth < MaxDepth ? Fill(default(JsonElement), obj, depth) : obj;
        }

        static object Fill(JsonElement json, object obj, int depth)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                object current = f.GetValue(obj);
                if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty(f.Name, out JsonElement value))
                {
                    f.SetValue(obj, Read(value, f.FieldType, current, depth + 1));
                }
                else if (current == null && depth < MaxDepth && f.FieldType != typeof(string))
                {
                    f.SetValue(obj, Create(f.FieldType, depth + 1));
                }
            }
            return obj;
        }

        static object Read(JsonElement json, Type type, object current, int depth)
        {
            JsonValueKind kind = json.ValueKind;
            if (type == typeof(string))
            {
                return kind == JsonValueKind.String ? json.GetString() : kind == JsonValueKind.Null ? null : json.GetRawText();
            }
            if (type == typeof(bool))
            {
                return kind == JsonValueKind.True || (kind == JsonValueKind.Number && json.GetDouble() != 0) || (kind == JsonValueKind.String && json.GetString() == "true");
            }
            if (type.IsPrimitive || type.IsEnum)
            {
                double number = 0;
                if (kind == JsonValueKind.Number)
                {
                    number = json.GetDouble();
                }
                else if (kind == JsonValueKind.String)
                {
                    double.TryParse(json.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
                }
                else if (kind == JsonValueKind.True)
                {
                    number = 1;
                }
                if (type.IsEnum)
                {
                    return Enum.ToObject(type, (long)number);
                }
                if (type == typeof(float) || type == typeof(double))
                {
                    return Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
                }
                return kind == JsonValueKind.Number && json.TryGetInt64(out long whole) ? Convert.ChangeType(whole, type, CultureInfo.InvariantCulture) : Convert.ChangeType(Math.Truncate(number), type, CultureInfo.InvariantCulture);
            }
            if (IsList(type))
            {
                Type element = ElementType(type);
                IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                if (kind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in json.EnumerateArray())
                    {
                        items.Add(IsComposite(element) ? Fill(item, Activator.CreateInstance(element, true), depth + 1) : Read(item, element, null, depth + 1));
                    }
                }
                if (!type.IsArray)
                {
                    return items;
                }
                Array array = Array.CreateInstance(element, items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            return Fill(json, current ?? Activator.CreateInstance(type, true), depth);
        }

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                w.WriteStringValue((string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                w.WriteBooleanValue((bool)value);
            }
            else if (type == typeof(float))
            {
                w.WriteNumberValue((float)value);
            }
            else if (type == typeof(double))
            {
                w.WriteNumberValue((double)value);
            }
            else if (type.IsPrimitive || type.IsEnum)
            {
                w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            else if (IsList(type))
            {
                w.WriteStartArray();
                foreach (object item in (IEnumerable)value ?? new object[0])
                {
                    WriteValue(w, item, ElementType(type), depth + 1);
                }
                w.WriteEndArray();
            }
            else if (depth <= MaxDepth)
            {
                WriteObject(w, value ?? Create(type, depth), depth);
            }
            else
            {
                w.WriteStartObject();
                w.WriteEndObject();
            }
        }
    }
}
