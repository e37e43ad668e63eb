// Stands in for the SimpleJSON parser (namespace SimpleJSON): a small JSON reader with indexers that never throw on a missing key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    /// <summary>A parsed value: object, array, or a scalar kept as text. A missing key or index gives an empty node whose string is null.</summary>
    public class JSONNode
    {
        internal Dictionary<string, JSONNode> fields;
        internal List<JSONNode> items;
        internal string value;

        /// <summary>
        /// Neither indexer has a setter in this stub, so a node cannot be changed or built after
        /// parsing, unlike SimpleJSON, whose indexers also assign.
        /// </summary>
        public JSONNode this[string key] => fields != null && key != null && fields.TryGetValue(key, out var n) ? n : new JSONNode();
        public JSONNode this[int index] => items != null && index >= 0 && index < items.Count ? items[index] : new JSONNode();

        public static implicit operator string(JSONNode n) => n?.value;
        /// <summary>
        /// ToString gives only a scalar's text, and an empty string for an object or array, whereas
        /// SimpleJSON's ToString writes the node out as JSON text.
        /// </summary>
        public override string ToString() => value ?? "";
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            int i = 0;
            var node = Read(text, ref i);
            Skip(text, ref i);
            if (i != text.Length) throw new FormatException("JSON: trailing text at " + i);
            return node;
        }

        static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

        static JSONNode Read(string s, ref int i)
        {
            Skip(s, ref i);
            if (i >= s.Length) throw new FormatException("JSON: unexpected end");
            char c = s[i];
            if (c == '{')
            {
                var n = new JSONNode { fields = new Dictionary<string, JSONNode>() };
                i++; Skip(s, ref i);
                if (i < s.Length && s[i] == '}') { i++; return n; }
                while (true)
                {
                    Skip(s, ref i);
                    if (i >= s.Length || s[i] != '"') throw new FormatException("JSON: key expected at " + i);
                    string key = ReadString(s, ref i);
                    Skip(s, ref i);
                    Expect(s, ref i, ':');
                    n.fields[key] = Read(s, ref i);
                    Skip(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    Expect(s, ref i, '}');
                    return n;
                }
            }
            if (c == '[')
            {
                var n = new JSONNode { items = new List<JSONNode>() };
                i++; Skip(s, ref i);
                if (i < s.Length && s[i] == ']') { i++; return n; }
                while (true)
                {
                    n.items.Add(Read(s, ref i));
                    Skip(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    Expect(s, ref i, ']');
                    return n;
                }
            }
            if (c == '"') return new JSONNode { value = ReadString(s, ref i) };
            int start = i;
            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '-' || s[i] == '+' || s[i] == '.')) i++;
            string word = s.Substring(start, i - start);
            if (word == "null") return new JSONNode();
            if (word == "true" || word == "false" || double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                return new JSONNode { value = word };
            throw new FormatException("JSON: bad value at " + start);
        }

        static void Expect(string s, ref int i, char c)
        {
            if (i >= s.Length || s[i] != c) throw new FormatException("JSON: '" + c + "' expected at " + i);
            i++;
        }

        static string ReadString(string s, ref int i)
        {
            var sb = new StringBuilder();
            i++;
            while (i < s.Length && s[i] != '"')
            {
                char c = s[i++];
                if (c != '\\') { sb.Append(c); continue; }
                if (i >= s.Length) break;
                char e = s[i++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 't': sb.Append('\t'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u': sb.Append((char)Convert.ToInt32(s.Substring(i, 4), 16)); i += 4; break;
                    default: sb.Append(e); break;
                }
            }
            Expect(s, ref i, '"');
            return sb.ToString();
        }
    }
}
