/*
 * Base type for JSON values that carry a trimmed, never-null name. Subclasses supply equality, the
 * raw value and serialisation, and ToString reuses WriteTo for text output.
 */
using System.IO;

namespace GALDANEX
{
    public abstract class JsonObject
    {
        private string _name;
        public string Name
        {
            get
            {
                if (_name == null)
                    return string.Empty;
                else
                    return _name;
            }
            // Null becomes empty and other values lose surrounding whitespace, so "  id " is
            // stored as "id".
            set
            {
                if (value == null)
                    _name = string.Empty;
                else
                    _name = value.Trim();
            }
        }
        public abstract object GetValue();
        public abstract override bool Equals(object obj);
        public abstract override int GetHashCode();
        /// <summary>
        /// Builds the string by letting the subclass's WriteTo write into an in-memory writer.
        /// </summary>
        public override string ToString()
        {
            StringWriter writer = new StringWriter();
            WriteTo(writer);
            return writer.ToString();
        }
        public abstract void WriteTo(TextWriter writer);
    }
}
