// Stand-in for the SimpleJSON library (no registry serves it): a small JSON reader written from the
// game's calls. A missing key gives an empty node; setting its Value adds the key to its object.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            int i = 0;
            return JSONNode.Read(text, ref i);
        }
    }

    public class JSONNode
    {
        private List<KeyValuePair<string, JSONNode>> fields_; // an object's, in file order
        private List<JSONNode> items_;                         // an array's
        private string value_;                                 // a string's, number's or literal's text
        private bool is_string_;
        private JSONNode parent_;                              // a missing key's object
        private string key_;

        public JSONNode this[string key]
        {
            get
            {
                if (fields_ != null)
                    foreach (KeyValuePair<string, JSONNode> field in fields_)
                        if (field.Key == key) return field.Value;
                return new JSONNode { parent_ = this, key_ = key };
            }
        }

        // On an object, its i-th value in file order.
        public JSONNode this[int index]
        {
            get
            {
                if (items_ != null && index >= 0 && index < items_.Count) return items_[index];
                if (fields_ != null && index >= 0 && index < fields_.Count) return fields_[index].Value;
                return new JSONNode();
            }
        }

        public int Count { get { return items_ != null ? items_.Count : fields_ != null ? fields_.Count : 0; } }

        public string Value
        {
            get { return value_ ?? ""; }
            set
            {
                value_ = value;
                is_string_ = true;
                if (parent_ != null && parent_.fields_ != null) parent_.fields_.Add(new KeyValuePair<string, JSONNode>(key_, this));
                parent_ = null;
            }
        }

        public int AsInt { get { return (int)AsFloat; } }

        public float AsFloat
        {
            get
            {
                float number;
                return float.TryParse(value_, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0f;
            }
        }

        // The node's JSON (a string in quotes), "" when missing; Value gives a string's own text.
        public override string ToString()
        {
            if (fields_ != null) return "{" + string.Join(",", fields_.Select(field => Quote(field.Key) + ":" + field.Value)) + "}";
            if (items_ != null) return "[" + string.Join(",", items_) + "]";
            return is_string_ ? Quote(value_) : Value;
        }

        private static string Quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        internal static JSONNode Read(string s, ref int i)
        {
            JSONNode node = new JSONNode();
            char first = Next(s, ref i);
            if (first == '{')
            {
                node.fields_ = new List<KeyValuePair<string, JSONNode>>();
                for (i++; Next(s, ref i) != '}';)
                {
                    string key = ReadString(s, ref i);
                    node.fields_.Add(new KeyValuePair<string, JSONNode>(key, Read(s, ref i)));
                }
                i++;
            }
            else if (first == '[')
            {
                node.items_ = new List<JSONNode>();
                for (i++; Next(s, ref i) != ']';) node.items_.Add(Read(s, ref i));
                i++;
            }
            else if (first == '"')
            {
                node.value_ = ReadString(s, ref i);
                node.is_string_ = true;
            }
            else
            {
                int start = i;
                while (i < s.Length && ",:]} \t\r\n".IndexOf(s[i]) < 0) i++;
                node.value_ = s.Substring(start, i - start);
            }
            return node;
        }

        // Skips white space and the separators between values.
        private static char Next(string s, ref int i)
        {
            while (char.IsWhiteSpace(s[i]) || s[i] == ',' || s[i] == ':') i++;
            return s[i];
        }

        private static string ReadString(string s, ref int i)
        {
            StringBuilder text = new StringBuilder();
            for (i++; s[i] != '"'; i++)
            {
                if (s[i] != '\\') { text.Append(s[i]); continue; }
                char escaped = s[++i];
                if (escaped == 'u') { text.Append((char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber)); i += 4; }
                else text.Append(escaped == 'n' ? '\n' : escaped == 't' ? '\t' : escaped);
            }
            i++;
            return text.ToString();
        }
    }
}
