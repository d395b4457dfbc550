/*
 * Models JSON as a tree of named values and collections. The tree is written by converting it to
 * Newtonsoft.Json tokens and read by converting tokens back. Each value builds its JToken on
 * demand in ToToken, collections build theirs from their members, and WriteTo prints the result in
 * the style set by the static flag. JsonTextParser walks a parsed token tree recursively, giving
 * object members their property names and array items no name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GALDANEX
{
    /// <summary>
    ///     Global switch of the text form: indented or compact.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Process-wide setting read on every write; changing it affects all later output.
        /// </summary>
        public static bool GenerateIndentedJsonText { get; set; } = true;

        internal static void Write(TextWriter Writer, JToken Token) => Writer.Write(Token.ToString(GenerateIndentedJsonText ? Formatting.Indented : Formatting.None));
    }

    /// <summary>
    ///     A value with a name (its key inside an object; arrays ignore it).
    /// </summary>
    public abstract class JsonValue : JsonObject
    {
        internal abstract JToken ToToken();
        public override void WriteTo(TextWriter writer) => JsonUtility.Write(writer, ToToken());
        /// <summary>
        /// Two values are equal only with the same runtime type, the same name and deep-equal
        /// tokens, so a numeric 1 and a string "1" differ.
        /// </summary>
        public override bool Equals(object obj) => obj is JsonValue Other && Other.GetType() == GetType() && Other.Name == Name && JToken.DeepEquals(Other.ToToken(), ToToken());
        /// <summary>
        /// Mixes the name's hash with the hash of the token's text.
        /// </summary>
        public override int GetHashCode() => Name.GetHashCode() ^ ToToken().ToString().GetHashCode();
    }

    public class JsonStringValue : JsonValue
    {
        public string Value { get; set; }
        public JsonStringValue(string name, string value) { Name = name; Value = value; }
        public override object GetValue() => Value;
        internal override JToken ToToken() => new JValue(Value);
    }

    public class JsonNumericValue : JsonValue
    {
        /// <summary>
        /// Every number is held as a double, so integers beyond 2^53 lose precision.
        /// </summary>
        public double Value { get; set; }
        public JsonNumericValue(string name, double value) { Name = name; Value = value; }
        public override object GetValue() => Value;
        internal override JToken ToToken() => new JValue(Value);
    }

    public class JsonBooleanValue : JsonValue
    {
        public bool Value { get; set; }
        public JsonBooleanValue(string name, bool value) { Name = name; Value = value; }
        public override object GetValue() => Value;
        internal override JToken ToToken() => new JValue(Value);
    }

    public class JsonNullValue : JsonValue
    {
        public JsonNullValue(string name) { Name = name; }
        public override object GetValue() => null;
        internal override JToken ToToken() => JValue.CreateNull();
    }

    /// <summary>
    ///     An ordered list of values: an array or an object.
    /// </summary>
    public abstract class JsonCollection : JsonValue, IEnumerable<JsonObject>
    {
        /// <summary>
        /// Members in insertion order; object output keeps this order.
        /// </summary>
        protected readonly List<JsonObject> Objects = new List<JsonObject>();

        protected JsonCollection(string name, IEnumerable<JsonObject> objects)
        {
            Name = name;
            if (objects != null) Objects.AddRange(objects);
        }

        public int Count => Objects.Count;
        public JsonObject this[int index] => Objects[index];
        public void Add(JsonObject obj) => Objects.Add(obj);
        /// <summary>
        /// Returns the inner list itself, so changes made through it change the collection.
        /// </summary>
        public override object GetValue() => Objects;
        public IEnumerator<JsonObject> GetEnumerator() => Objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Objects.GetEnumerator();
        /// <summary>
        /// Members that are not JsonValue are turned into tokens by parsing their ToString text.
        /// </summary>
        internal static JToken Token(JsonObject Object) => Object is JsonValue Value ? Value.ToToken() : JToken.Parse(Object.ToString());
    }

    public class JsonArrayCollection : JsonCollection
    {
        public JsonArrayCollection() : base(null, null) { }
        public JsonArrayCollection(string name) : base(name, null) { }
        public JsonArrayCollection(string name, IEnumerable<JsonObject> objects) : base(name, objects) { }
        /// <summary>
        /// Member names are ignored here; only their tokens go into the array.
        /// </summary>
        internal override JToken ToToken() => new JArray(Objects.Select(Token));
    }

    public class JsonObjectCollection : JsonCollection
    {
        public JsonObjectCollection() : base(null, null) { }
        public JsonObjectCollection(string name) : base(name, null) { }
        public JsonObjectCollection(IEnumerable<JsonObject> objects) : base(null, objects) { }
        public JsonObjectCollection(string name, IEnumerable<JsonObject> objects) : base(name, objects) { }

        /// <summary>
        ///     The member of that name, or null when there is none.
        /// </summary>
        public JsonObject this[string name] => Objects.FirstOrDefault(O => O.Name == name);

        internal override JToken ToToken()
        {
            JObject Result = new JObject();
            // Each member's name becomes the key; a later member with a repeated name overwrites
            // the earlier one in the output.
            foreach (JsonObject Object in Objects) Result[Object.Name] = Token(Object);
            return Result;
        }
    }

    /// <summary>
    ///     Reads JSON text (through Newtonsoft.Json) into the classes above.
    /// </summary>
    public class JsonTextParser
    {
        public JsonObject Parse(string text)
        {
            // Dates are left as plain strings and floats are read as double, so the conversion
            // below sees only basic token types.
            using (JsonTextReader Reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
                return Convert(null, JToken.ReadFrom(Reader));
        }

        private static JsonObject Convert(string Name, JToken Token)
        {
            switch (Token.Type)
            {
                // Object members carry their property names down; array items get no name.
                case JTokenType.Object: return new JsonObjectCollection(Name, ((JObject)Token).Properties().Select(P => Convert(P.Name, P.Value)));
                case JTokenType.Array: return new JsonArrayCollection(Name, Token.Select(T => Convert(null, T)));
                // Integers and floats both become doubles, converted with the invariant culture.
                case JTokenType.Integer: case JTokenType.Float: return new JsonNumericValue(Name, System.Convert.ToDouble(((JValue)Token).Value, CultureInfo.InvariantCulture));
                case JTokenType.Boolean: return new JsonBooleanValue(Name, (bool)Token);
                // JSON null and undefined both map to the null value.
                case JTokenType.Null: case JTokenType.Undefined: return new JsonNullValue(Name);
                // Strings and any other token type become text, formatted with the invariant
                // culture.
                default: return new JsonStringValue(Name, System.Convert.ToString(((JValue)Token).Value, CultureInfo.InvariantCulture));
            }
        }
    }
}
