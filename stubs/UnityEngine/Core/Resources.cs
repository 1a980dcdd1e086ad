// Stand-in for the Unity engine (UnityEngine): Resources.Load from JSON files beside the build output, and the JSON field filler.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Resources.Load&lt;T&gt;("Dir/Name") reads &lt;AppContext.BaseDirectory&gt;/Resources/Dir/Name.json: one JSON object whose
    /// keys are the C# field names (public and private [SerializeField] fields, base classes' too). Values: numbers,
    /// bools, strings, enums by name or number, arrays for T[] and List&lt;T&gt;, objects for nested [Serializable]
    /// classes (and structs like Vector3 {"x":..}). Fields of UnityEngine.Object types stay null. After filling, every
    /// filled object that implements ISerializationCallbackReceiver gets OnAfterDeserialize (innermost first).
    /// A path loads once and is cached (the same instance is returned) until Host.Reset.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, object> s_Cache = new Dictionary<string, object>();

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        internal static string FileFor(string path)
        {
            string rel = (path ?? string.Empty).Replace('\\', '/').TrimStart('/');
            return Path.Combine(AppContext.BaseDirectory, "Resources", rel.Replace('/', Path.DirectorySeparatorChar) + ".json");
        }

        /// <summary>
        /// Unlike Unity, where Load&lt;T&gt; requires T to be a UnityEngine.Object, this stub puts
        /// no constraint on T and passes any type on to LoadAny; a result that is not a T gives
        /// default(T).
        /// </summary>
        public static T Load<T>(string path)
        {
            object o = Load(path, typeof(T));
            return o is T t ? t : default(T);
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object)) as Object;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return LoadAny(path, systemTypeInstance) as Object;
        }

        internal static object LoadAny(string path, Type type)
        {
            string file = FileFor(path);
            string key = type.FullName + "|" + file;
            if (s_Cache.TryGetValue(key, out object cached) && !(cached is Object co && co.IsDestroyed))
            {
                return cached;
            }
            if (!File.Exists(file) || type.IsAbstract || type.IsInterface)
            {
                return null;
            }
            object target;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                target = ScriptableObject.CreateRaw(type);
            }
            else
            {
                target = Serialization.CreateInstance(type);
            }
            if (target == null)
            {
                return null;
            }
            Serialization.CreateEmptyFields(target);
            JsonFill(target, File.ReadAllText(file));
            if (target is Object obj)
            {
                string rel = path.Replace('\\', '/');
                obj.name = rel.Substring(rel.LastIndexOf('/') + 1);
            }
            if (target is ScriptableObject so)
            {
                ScriptableObject.Activate(so);
            }
            s_Cache[key] = target;
            return target;
        }

        public static T[] LoadAll<T>(string path)
        {
            // This always returns an empty array, whatever the path and whatever JSON files exist.
            // Unity instead loads every asset of type T in that Resources folder.
            return new T[0];
        }

        // ---- JSON filling ------------------------------------------------------------------------------

        /// <summary>Fills the target's fields from a JSON object text (see the class comment for the format).</summary>
        internal static void JsonFill(object target, string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions
            {
                AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip
            }))
            {
                List<ISerializationCallbackReceiver> filled = new List<ISerializationCallbackReceiver>();
                FillObject(target, doc.RootElement, filled);
                foreach (ISerializationCallbackReceiver r in filled)
                {
                    try
                    {
                        r.OnAfterDeserialize();
                    }
                    catch (Exception e)
                    {
                        Host.ReportException(e);
                    }
                }
            }
        }

        private static FieldInfo FindField(Type type, string name)
        {
            foreach (FieldInfo f in Serialization.AllFields(type))
            {
                if (f.Name == name && !f.IsStatic && !f.IsLiteral)
                {
                    return f;
                }
            }
            return null;
        }

        private static void FillObject(object target, JsonElement e, List<ISerializationCallbackReceiver> filled)
        {
            if (e.ValueKind != JsonValueKind.Object)
            {
                return;
            }
            Type type = target.GetType();
            foreach (JsonProperty p in e.EnumerateObject())
            {
                FieldInfo f = FindField(type, p.Name);
                if (f == null)
                {
                    continue;
                }
                if (typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    continue;
                }
                try
                {
                    object current = f.GetValue(target);
                    if (TryConvert(p.Value, f.FieldType, current, filled, out object value))
                    {
                        f.SetValue(target, value);
                    }
                }
                catch (Exception ex) when (!(ex is OutOfMemoryException))
                {
                    throw new FormatException("Resources JSON: field '" + p.Name + "' of " + type.Name + ": " + ex.Message, ex);
                }
            }
            if (target is ISerializationCallbackReceiver r && !filled.Contains(r))
            {
                filled.Add(r);
            }
        }

        private static bool TryConvert(JsonElement e, Type t, object current, List<ISerializationCallbackReceiver> filled, out object value)
        {
            value = null;
            Type nullable = Nullable.GetUnderlyingType(t);
            if (nullable != null)
            {
                if (e.ValueKind == JsonValueKind.Null)
                {
                    return true;
                }
                t = nullable;
            }
            if (e.ValueKind == JsonValueKind.Null)
            {
                return !t.IsValueType;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return false;
            }
            if (t == typeof(string))
            {
                value = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                return true;
            }
            if (t.IsEnum)
            {
                if (e.ValueKind == JsonValueKind.String)
                {
                    string s = e.GetString();
                    if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out long n))
                    {
                        value = Enum.ToObject(t, n);
                    }
                    else
                    {
                        value = Enum.Parse(t, s, true);
                    }
                    return true;
                }
                if (e.ValueKind == JsonValueKind.Number)
                {
                    value = Enum.ToObject(t, e.GetInt64());
                    return true;
                }
                return false;
            }
            if (t == typeof(bool))
            {
                if (e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False)
                {
                    value = e.GetBoolean();
                    return true;
                }
                if (e.ValueKind == JsonValueKind.Number)
                {
                    value = e.GetDouble() != 0;
                    return true;
                }
                if (e.ValueKind == JsonValueKind.String)
                {
                    value = bool.Parse(e.GetString());
                    return true;
                }
                return false;
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (t == typeof(char))
                {
                    string s = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                    value = s.Length > 0 ? s[0] : '\0';
                    return true;
                }
                double d;
                if (e.ValueKind == JsonValueKind.Number)
                {
                    d = e.GetDouble();
                }
                else if (e.ValueKind == JsonValueKind.String)
                {
                    d = double.Parse(e.GetString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    return false;
                }
                if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
                {
                    value = Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
                }
                else
                {
                    value = Convert.ChangeType(Math.Round(d), t, CultureInfo.InvariantCulture);
                }
                return true;
            }
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                if (e.ValueKind != JsonValueKind.Array)
                {
                    return false;
                }
                Type et = t.GetElementType();
                Array a = Array.CreateInstance(et, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray())
                {
                    if (TryConvert(item, et, null, filled, out object v))
                    {
                        a.SetValue(v, i);
                    }
                    i++;
                }
                value = a;
                return true;
            }
            if (Serialization.IsList(t))
            {
                if (e.ValueKind != JsonValueKind.Array)
                {
                    return false;
                }
                Type et = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in e.EnumerateArray())
                {
                    TryConvert(item, et, null, filled, out object v);
                    list.Add(v);
                }
                value = list;
                return true;
            }
            if (e.ValueKind == JsonValueKind.Object)
            {
                if (t.IsValueType)
                {
                    object boxed = current ?? Activator.CreateInstance(t);
                    FillObject(boxed, e, filled);
                    value = boxed;
                    return true;
                }
                if (t.IsAbstract || t.IsInterface)
                {
                    return false;
                }
                object obj = current != null && current.GetType() == t ? current : Serialization.CreateInstance(t);
                if (obj == null)
                {
                    return false;
                }
                Serialization.CreateEmptyFields(obj);
                FillObject(obj, e, filled);
                value = obj;
                return true;
            }
            return false;
        }
    }
}
