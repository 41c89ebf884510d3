/*
 * Converts JSON text from the page into a Message and turns reply objects back into JSON text.
 * Parsing goes through the shared serializer, then ToLists swaps arrays for ArrayList before
 * fields are copied out. Writing goes through WriteAndDispose and Write, which call each other
 * recursively. Each nested value is written before it is disposed.
 */
using ValsaTia.Model.Js;
using ValsaTia.Model.FormDataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.Script.Serialization;

namespace ValsaTia
{
    /// <summary>
    /// Reads the page's messages and writes replies as JSON text.
    /// </summary>
    public class JsonConvert
    {
        /// <summary>
        /// One serializer serves both parsing and quoting strings and keys. Raising MaxJsonLength
        /// stops large replies or messages from hitting the default size limit.
        /// </summary>
        private static readonly JavaScriptSerializer s_Serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };

        public JsonConvert()
        {
            
        }

        /// <summary>
        /// Parses { "id", "pos", "args", "datas" }: args become strings, arrays ArrayList and objects
        /// Dictionary&lt;string, object&gt;. Text that is not such an object gives null.
        /// </summary>
        public static Message ParseMessage(string text)
        {
            try
            {
                // DeserializeObject gives object[] for JSON arrays. If the top level is not an
                // object, such as an array or a number, the cast gives null.
                Dictionary<string, object> obj = ToLists(s_Serializer.DeserializeObject(text)) as Dictionary<string, object>;
                if (obj == null)
                    return null;

                Message message = new Message();
                object value;
                // Numeric strings convert too, so "7" gives 7. Non-numeric text throws, and the
                // catch below turns the whole message into null.
                if (obj.TryGetValue("id", out value)) message.id = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                if (obj.TryGetValue("pos", out value)) message.pos = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                if (obj.TryGetValue("args", out value) && value is ArrayList)
                    message.args = ((ArrayList)value).Cast<object>().Select(a => a == null ? null : Convert.ToString(a, CultureInfo.InvariantCulture)).ToArray();
                if (obj.TryGetValue("datas", out value)) message.datas = value as Dictionary<string, object>;
                return message;
            }
            catch (Exception)
            {
                // Malformed JSON and failed conversions both end here, so callers see null just as
                // for a non-object.
                return null;
            }
        }

        /// <summary>
        /// Works recursively. Arrays become ArrayList, dictionaries are copied with converted
        /// values, and every other value passes through unchanged.
        /// </summary>
        private static object ToLists(object value)
        {
            object[] array = value as object[];
            if (array != null)
                return new ArrayList(array.Select(ToLists).ToArray());

            Dictionary<string, object> obj = value as Dictionary<string, object>;
            if (obj != null)
                return obj.ToDictionary(e => e.Key, e => ToLists(e.Value));

            return value;
        }

        /// <summary>
        /// Writes a value as JSON. A control's property class gives only the properties it declares,
        /// protected ones included; other objects give their public properties. The value and the
        /// values read from its properties, lists and dictionaries are disposed once written.
        /// </summary>
        public static string StringType(object value)
        {
            StringBuilder json = new StringBuilder();
            WriteAndDispose(json, value);
            return json.ToString();
        }

        /// <summary>
        /// The order of checks matters. String comes before IConvertible so it gets quoted, and
        /// before IEnumerable so it is not written as a char array. Enum comes before IConvertible
        /// so it is written as its number, not its name.
        /// </summary>
        private static void Write(StringBuilder json, object value)
        {
            if (value == null)
                json.Append("null");
            else if (value is string || value is char)
                json.Append(s_Serializer.Serialize(value.ToString()));
            else if (value is bool)
                json.Append((bool)value ? "true" : "false");
            else if (value is Enum)
                json.Append(Convert.ToInt64(value));
            else if (value is IConvertible)
                json.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (value is IDictionary)
            {
                json.Append('{');
                string comma = "";
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    // Keys are written through ToString and quoted, so a numeric key 3 becomes
                    // "3".
                    json.Append(comma).Append(s_Serializer.Serialize(entry.Key.ToString())).Append(':');
                    WriteAndDispose(json, entry.Value);
                    comma = ",";
                }
                json.Append('}');
            }
            else if (value is IEnumerable)
            {
                json.Append('[');
                string comma = "";
                foreach (object item in (IEnumerable)value)
                {
                    json.Append(comma);
                    WriteAndDispose(json, item);
                    comma = ",";
                }
                json.Append(']');
            }
            else
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
                if (value is CommonProperties)
                    flags |= BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

                json.Append('{');
                string comma = "";
                foreach (PropertyInfo property in value.GetType().GetProperties(flags))
                {
                    // Indexers are skipped because GetValue with no index arguments would throw
                    // for them.
                    if (property.GetIndexParameters().Length > 0)
                        continue;
                    json.Append(comma).Append(s_Serializer.Serialize(property.Name)).Append(':');
                    WriteAndDispose(json, property.GetValue(value, null));
                    comma = ",";
                }
                json.Append('}');
            }
        }

        /// <summary>
        /// Writing happens before disposal so the value is still usable while it is read. Objects
        /// that property getters create on each read, such as Font's IDEFont, are released right
        /// after their JSON is produced.
        /// </summary>
        private static void WriteAndDispose(StringBuilder json, object value)
        {
            Write(json, value);
            IDisposable disposable = value as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }
    }
}
